using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the store level (the host's level 1), played as a player would.</summary>
public class StoreJobs : GameTest
{
    [Fact]
    public void J1_TitleAndStart()
    {
        Store(intro: true);
        var game = GameController.Controller;
        Assert.True(game.audio.isPlaying && game.audio.loop && game.audio.clip == game.introMusic);
        Do("wait 1.5");
        Assert.DoesNotContain("Start: Start", Look());
        Do("wait 1", "click Start", "wait 9");
        Assert.Contains("Intro Text: Long ago, a family crossed the ocean to a new land.", Look());
        Do("wait 25");
        Assert.Equal(1, game.audio.volume);
        Do("wait 7");
        Assert.True(game.audio.volume < 0.5f);
        Do("wait 6");
        Assert.Contains("Dialog: Welcome home! The store is busy today.", Look());
        Assert.True(GameObject.Find("Ambient - general store song").audio.isPlaying);
        Assert.Equal(2, log.Count(l => l.text == "sending info"));
    }
}
