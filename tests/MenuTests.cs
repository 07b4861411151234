using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartShowsCashMusicAndBannerLater()
    {
        PlayerPrefs.SetInt("Cash", 750);
        Start("Menu");
        Assert.Equal("750", Get<Text>("Cash").text);
        var music = Get<AudioSource>("SoundController");
        Assert.True(music.isPlaying);
        Assert.Equal("MainMenuMusic", music.clip.name);
        Assert.DoesNotContain("Banner shown", Run("wait 1.4"));
        Assert.Contains("Banner shown", Run("wait 0.2"));
    }
}
