/*
 * Tests the Setting file in the save folder, which is keys/values JSON written on change and read
 * at start. Covers a restart reading saved values, a damaged file, LevelNow never dropping, and
 * how SerializationDictionary handles pairs.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SettingsAreSavedToTheFileAndReadAtTheNextStart()
    {
        Play.Start();
        Play.Tap("Start");
        Play.Tap("Setting");
        Play.Tap("Sound");
        string folder = Application.persistentDataPath;
        Assert.Contains("\"Sound\"", File.ReadAllText(Path.Combine(folder, "Setting")));
        // Restarting into the same folder makes the new run read the file the first run wrote.
        Play.Start(null, SystemLanguage.English, folder);
        Assert.False(GameDataManager.IsSoundOn);
        Assert.Equal(0f, SoundManager.Instance.m_ASBGM.volume);
        Assert.Equal(2, GameDataManager.Language);
    }

    [Fact]
    public void ADamagedSettingsFileStartsEmptyAndLogsTheError()
    {
        // The file is cut off mid-array, so loading logs an error and keeps defaults: sound is on
        // and the start screen still opens.
        Play.Start("{\"keys\":[\"Sound\"");
        Assert.True(Play.Said("[Error] 设置存档损坏"));
        Assert.True(GameDataManager.IsSoundOn);
        Assert.True(Play.Open(WindowName.Window_Start));
    }

    [Fact]
    public void LevelNowOnlyRises()
    {
        Play.Start(Play.Save("LevelNow", "3"));
        // A lower value is ignored. A higher one is kept and written to the file at once.
        GameDataManager.LevelNow = 2;
        Assert.Equal(3, GameDataManager.LevelNow);
        GameDataManager.LevelNow = 4;
        Assert.Equal(4, GameDataManager.LevelNow);
        Assert.Contains("\"4\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Setting")));
    }

    [Fact]
    public void SerializationDictionaryKeepsPairsAndCutsUnevenLists()
    {
        var json = JsonUtility.ToJson(new SerializationDictionary<string, string>(new Dictionary<string, string> { { "a", "1" }, { "b", "2" } }));
        Assert.Equal("{\"keys\":[\"a\",\"b\"],\"values\":[\"1\",\"2\"]}", json);
        Assert.Equal("2", JsonUtility.FromJson<SerializationDictionary<string, string>>(json).ToDictionary()["b"]);
        // Lists of unequal length are cut to the shorter, leaving one pair. A repeated key makes
        // deserializing throw.
        var uneven = JsonUtility.FromJson<SerializationDictionary<string, string>>("{\"keys\":[\"a\",\"b\"],\"values\":[\"1\"]}");
        Assert.Single(uneven.ToDictionary());
        Assert.ThrowsAny<System.Exception>(() => JsonUtility.FromJson<SerializationDictionary<string, string>>("{\"keys\":[\"a\",\"a\"],\"values\":[\"1\",\"2\"]}"));
    }
}
