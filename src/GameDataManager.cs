/*
 * Keeps game settings in a string-to-string dictionary saved as JSON in the file Setting, plus a
 * read-only item table loaded from an asset bundle. Init must run before any property is used,
 * because every property reads or writes m_SettingDic, which is null until InitSettingData.
 * Booleans are stored with bool.ToString and read back by comparing with "True". Each save
 * rewrites the whole file.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏数据管理器
/// </summary>
public static class GameDataManager
{
    /// <summary>
    /// 是否提示过联网
    /// </summary>
    public static bool IsTipNetWork = false;
    /// <summary>
    /// 物品信息
    /// </summary>
    public static Dictionary<string, string[]> m_BagItemDic { get; private set; }
    /// <summary>
    /// 设置信息
    /// </summary>
    public static Dictionary<string, string> m_SettingDic { get; private set; }

    /// <summary>
    /// 是否推荐评价
    /// </summary>
    public static bool IsAppraise
    {
        get
        {
            // With nothing stored, the default empty string is not "True", so this reads false
            // until it is set.
            return (GetSetttingData("Appraise") == "True") ? true : false;
        }
        set
        {
            SaveSetting("Appraise", value.ToString());
        }
    }
    /// <summary>
    /// 是否提示广告推荐
    /// </summary>
    public static bool IsTipAD
    {
        get
        {
            return (GetSetttingData("IsTipAD") == "True") ? true : false;
        }
        set
        {
            SaveSetting("IsTipAD", value.ToString());
        }
    }
    /// <summary>
    /// 是否开启音效
    /// </summary>
    public static bool IsSoundOn
    {
        get
        {
            // The default is "True", so sound counts as on when the key was never saved.
            return (GetSetttingData("Sound", "True") == "True") ? true : false;
        }
        set
        {
            SaveSetting("Sound", value.ToString());
        }
    }

    /// <summary>
    /// 是否开启震动
    /// </summary>
    public static bool IsShakeOn
    {
        get
        {
            return (GetSetttingData("Shake", "True") == "True") ? true : false;
        }
        set
        {
            SaveSetting("Shake", value.ToString());
        }
    }
    /// <summary>
    /// 语言
    /// </summary>
    public static int Language
    {
        get
        {
            // int.Parse throws if the stored text is not an integer; -1 comes back when no
            // language was saved.
            return int.Parse(GetSetttingData("Language", "-1"));
        }
        set
        {
            SaveSetting("Language", value.ToString());
        }
    }
    /// <summary>
    /// 当前关卡
    /// </summary>
    public static int LevelNow
    {
        get
        {
            return int.Parse(GetSetttingData("LevelNow", "0"));
        }
        set
        {
            // Only raises the level: with 5 stored, setting 3 is ignored and setting 6 saves "6";
            // an equal value is not written either.
            if (value <= int.Parse(GetSetttingData("LevelNow", "0")))
            {
                return;
            }
            SaveSetting("LevelNow", value.ToString());
        }
    }
    /// <summary>
    /// 全部答对
    /// </summary>
    public static bool GetAllAnswer
    {
        get
        {
            return (GetSetttingData("GetAllAnswer", "False") == "True") ? true : false;
        }
        set
        {
            SaveSetting("GetAllAnswer", value.ToString());
        }
    }
    /// <summary>
    /// 去广告用户
    /// </summary>
    public static bool RemoveAd
    {
        get
        {
            return (GetSetttingData("RemoveAd", "False") == "True") ? true : false;
        }
        set
        {
            SaveSetting("RemoveAd", value.ToString());
        }
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        InitSettingData();
        InitBagItemDic();
    }

    /// <summary>
    /// 初始化物品信息
    /// </summary>
    public static void InitBagItemDic()
    {
        // Each row's first field is the key and the whole row is the value; a second row with the
        // same first field makes Add throw.
        TextAsset asset = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "BagItems");
        GameDatas ds = JsonUtility.FromJson<GameDatas>(asset.text);
        m_BagItemDic = new Dictionary<string, string[]>();
        for (int i = 0; i < ds.Datas.Length; i++)
        {
            m_BagItemDic.Add(ds.Datas[i].Data[0], ds.Datas[i].Data);
        }
    }
    /// <summary>
    /// 通过名称获取道具图片ID
    /// </summary>
    public static ItemInfo GetBagInfo(string ItemName)
    {
        string[] data;
        if (m_BagItemDic.TryGetValue(ItemName, out data))
        {
            // Row fields: 1 is the sprite name, 2 is the item type as an integer, and 3 is an
            // optional big sprite name that is skipped when empty; a row with fewer than four
            // fields throws here.
            ItemInfo info = new ItemInfo(ItemName, (ItemType)int.Parse(data[2]));
            info.m_Sprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, data[1]);
            if (!string.IsNullOrEmpty(data[3]))
            {
                info.m_BigSprite = AssetBundleManager.Instance.LoadAsset<Sprite>(AssetBundleNames.textures, data[3]);
            }
            return info;
        }
        // An unknown name logs an error and returns null, so callers must check the result.
        Debug.LogError("没有道具:" + ItemName + "的信息");
        return null;
    }



    /// <summary>
    /// 初始化设置
    /// </summary>
    public static void InitSettingData()
    {
        SerializationDictionary<string, string> s = null;
        try
        {
            // If parsing throws, the error is logged; that case and a null result both leave an
            // empty dictionary, so every setting falls back to its default.
            s = JsonUtility.FromJson<SerializationDictionary<string, string>>(FileManager.ReadFile("Setting"));
        }
        catch (System.Exception e)
        {
            Debug.LogError("设置存档损坏！" + e.ToString());
        }
        if (s == null)
        {
            m_SettingDic = new Dictionary<string, string>();
        }
        else
        {
            m_SettingDic = s.ToDictionary();
        }
    }
    /// <summary>
    /// 获取设置信息
    /// </summary>
    public static string GetSetttingData(string Key, string DefaultValue = "")
    {
        string returnValue;
        if (m_SettingDic.TryGetValue(Key, out returnValue))
        {
            return returnValue;
        }
        return DefaultValue;
    }
    /// <summary>
    /// 保存设置
    /// </summary>
    public static void SaveSetting(string Key, string Value)
    {
        if (m_SettingDic.ContainsKey(Key))
        {
            m_SettingDic[Key] = Value;
        }
        else
        {
            m_SettingDic.Add(Key, Value);
        }
        // The whole dictionary is written on every save; a failed write is only logged inside
        // FileManager, and the value in memory has already changed.
        SerializationDictionary<string, string> Data = new SerializationDictionary<string, string>(m_SettingDic);
        string returnString = JsonUtility.ToJson(Data);
        FileManager.WriteFile("Setting", returnString);
    }
}
