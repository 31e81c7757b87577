using System;

/// <summary>
/// 游戏数据结构
/// </summary>
[Serializable]
public class GameDatas
{
    /// <summary>
    /// Filled by JsonUtility from the BagItems asset.
    /// </summary>
    public GameData[] Datas;
}
/// <summary>
/// 游戏数据分支结构
/// </summary>
[Serializable]
public class GameData
{
    public string[] Data;
}
