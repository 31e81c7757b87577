using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensTheStartScreenInTheSystemLanguage()
    {
        Play.Start();
        var screen = Host.Show();
        Assert.Contains("Title [title2]", screen);
        Assert.Contains("\"Exam 1\"", screen);
        Assert.True(Play.Said("[Sound] bgm_main volume 1 loop"));
        Assert.True(AdManager.Instance.m_LoadedAdMobMed1);
        Assert.Equal("", IAPManager.Instance.GetProdectPrice("remove_ad"));
    }
}
