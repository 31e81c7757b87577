/*
 * Loads localized strings from the GameData_Language table into a dictionary and looks them up by
 * string or by LanguageID. Each row's first column is the key, and the column for the current
 * language is the value.
 */
using DG.Tweening;
using UnityEngine;

public class LanguageManager
{
	private static LanguageManager m_Instance;
	public static LanguageManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new LanguageManager();
			}
			return m_Instance;
		}
	}

	private int m_LanguageNow;

	public void Init()
	{
		// The column always comes from the system language and overwrites
		// GameDataManager.Language.
		m_LanguageNow = GameDataManager.Language = GetNowLanguage();
		GetLanguageInfo();
	}

	System.Collections.Generic.Dictionary<string, string> m_LanguageDic = new System.Collections.Generic.Dictionary<string, string>();
	public void GetLanguageInfo()
	{
		// Clearing first lets a reload succeed, because Dictionary.Add throws on a key that is
		// already present, including a duplicate ID in the table.
		m_LanguageDic.Clear();
		TextAsset _text_ = AssetBundleManager.Instance.LoadAsset<TextAsset>(AssetBundleNames.gamedatas, "GameData_Language");
		GameDatas gameData = JsonUtility.FromJson<GameDatas>(_text_.text);
		for (int i = 0; i < gameData.Datas.Length; ++i)
		{
			m_LanguageDic.Add(gameData.Datas[i].Data[0], gameData.Datas[i].Data[m_LanguageNow]);
		}
	}

	public string GetString(string ID)
	{
		var res = string.Empty;
        // On a miss TryGetValue sets res to null, so the caller gets null, not an empty string.
        if (!m_LanguageDic.TryGetValue(ID, out res))
        {
            Debug.LogError(string.Format("ID = {0} Language Not Found", ID));
        }
		return res;
	}
	public string GetString(LanguageID LanguageID)
	{
        var res = string.Empty;
        // The key is the enum's numeric value as text, so a LanguageID of 12 looks up "12".
        if (!m_LanguageDic.TryGetValue(((int)LanguageID).ToString(), out res))
        {
            Debug.LogError(string.Format("ID = {0} Language Not Found", ((int)LanguageID).ToString()));
        }
        return res;
	}

	//get system language
	public int GetNowLanguage()
	{
		// Returns the table column: 1 for any Chinese, 2 for English, 3 for Japanese and 4 for
		// Korean; every other language falls back to 2.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.ChineseSimplified:
			case SystemLanguage.ChineseTraditional:
			case SystemLanguage.Chinese:
				return 1;

			case SystemLanguage.English:
				return 2;

			case SystemLanguage.Japanese:
				return 3;

			case SystemLanguage.Korean:
				return 4;

			default:
				return 2;
		}
	}
}
