/*
 * Drives the intro and menu scenes through Play, then checks the scene name, the UI texts, the
 * sliders, PlayerPrefs and the console output that the commands leave. Each test begins with
 * Play.Load, which resets the engine and the static settings and replaces Console's writer.
 * Play.Out therefore holds everything logged since that load, and the Contains and Regex checks
 * search all of it.
 */
using System.IO;
using System.Text.RegularExpressions;
using GameJolt.API.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The intro, the title, the main menu, the account, the options and the setting sliders.
public class MenuTests
{
    [Fact]
    public void Intro_plays_its_sound_then_the_title_then_the_menu()
    {
        Play.Load("Intro");
        Play.Run("frames 49");
        // Forty-nine frames in, no sound has played, and two frames later the intro sound has, so
        // this pins the frame on which it starts.
        Assert.DoesNotContain("Sound played", Play.Out.ToString());
        Play.Run("frames 2");
        Assert.Contains("Sound played: intro", Play.Out.ToString());
        Play.Run("frames 70");
        // After 121 frames in all, the Intro scene is still shown, and by 131 the loaded scene is
        // named Scene.
        Assert.Equal("Intro", Engine.SceneName);
        Play.Run("frames 10");
        Assert.Equal("Scene", Engine.SceneName);
        Play.Run("frames 101");
        // After 232 frames in all, loadedLevel, which the Application stub reads from
        // Engine.loaded, must be 1.
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void News_shows_the_news_page()
    {
        Play.Load("Menu");
        // Before any frame, the loading text shows; after 160 frames the text must equal
        // stubs/news/news.html, the folder that Play.Load puts into NEWS_URL as a file URI.
        Assert.Equal("Loading News..", Play.Text("News"));
        Play.Run("frames 160");
        Assert.Equal(Play.NewsPage, Play.Text("News"));
    }

    [Theory]
    [InlineData("no")]
    [InlineData("yes")] // but no news page
    [InlineData(null)] // no pages at all
    public void News_falls_back_when_it_cannot_be_had(string canView)
    {
        // Each case gets its own empty temp folder as the news root, and canview.html holds no,
        // holds yes or is absent. The folder never has news.html, so a missing file leaves the WWW
        // stub's text empty, because it swallows the error. All three cases must show the failure
        // text.
        var dir = Directory.CreateTempSubdirectory().FullName;
        if (canView != null)
            File.WriteAllText(Path.Combine(dir, "canview.html"), canView);
        Play.Load("Menu", dir);
        Play.Run("frames 160");
        Assert.Equal("Unable to load news!", Play.Text("News"));
    }

    [Fact]
    public void Menu_buttons_animate_load_and_quit()
    {
        Play.Load("Menu");
        // Five messages are sent in order, and the output must list one Animator trigger for each;
        // the fifth, Gamejolt, fires Multiplayer again.
        Play.Run("send Menu SingleplayerMenu", "send Menu OptionsMenu", "send Menu MultiplayerMenu", "send Menu MainMenu", "send Menu Gamejolt");
        Assert.Contains("trigger: Singleplayer\nAnimator trigger: Options\nAnimator trigger: Multiplayer\nAnimator trigger: Main\nAnimator trigger: Multiplayer\n", Play.Out.ToString());
        Play.Run("send Options MainMenu", "frames 1");
        // Play.Load logged the first Menu load, so a second match shows that Options MainMenu
        // reloaded the menu once one frame had run.
        Assert.Equal(2, Regex.Matches(Play.Out.ToString(), "Scene loaded: Menu").Count);
        Play.Run("send Menu StartSingleplayer", "send Menu ExitGame");
        // ExitGame sets Engine.quit at once, while EnterTheBox only becomes the scene after the
        // next Engine.Frame, since LoadLevel in the stub only records the pending level.
        Assert.True(Engine.quit);
        Engine.Frame();
        Assert.Equal("EnterTheBox", Engine.SceneName);
    }

    [Fact]
    public void Account_signs_in_shows_trophies_and_signs_out()
    {
        Play.Load("Menu");
        // PlayerLoggedIn is forced to 1 while Play.Load left CurrentUser null, and sign-out must
        // then leave the flag at 1.
        PlayerPrefs.SetInt("PlayerLoggedIn", 1);
        Play.Run("send Menu GamejoltSignout"); // nobody is signed in: nothing happens
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLoggedIn"));
        PlayerPrefs.SetInt("PlayerLoggedIn", 0);
        // Login must set both the flag and CurrentUser, and the trophies button logs the unlocked
        // list; the later sign-out clears both.
        Play.Run("send Menu GamejoltLogin", "send Menu GamejoltTrophies");
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerLoggedIn"));
        Assert.NotNull(MonoSingleton<GameJolt.API.Manager>.Instance.CurrentUser);
        Assert.Contains("Trophies unlocked:", Play.Out.ToString());
        Play.Run("send Menu GamejoltSignout");
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerLoggedIn"));
        Assert.Null(MonoSingleton<GameJolt.API.Manager>.Instance.CurrentUser);
    }

    [Fact]
    public void Options_keep_the_volumes_and_set_the_quality()
    {
        Play.Load("Menu");
        // The volumes are moved, a frame runs, and Options MainMenu reloads the menu; after one
        // more frame, the rebuilt sliders must still show 0.25 and 0.75.
        Play.Run("slide Music 0.25", "slide SFX 0.75", "frames 1", "send Options MainMenu", "frames 1");
        Assert.Equal(0.25f, Play.Obj("Music").GetComponent<Slider>().value);
        Assert.Equal(0.75f, Play.Obj("SFX").GetComponent<Slider>().value);
        Play.Run("send Options Low", "send Options Normal", "send Options High");
        // Low, Normal and High must pass quality levels 0, 2 and 5, in that order, and the stub
        // logs each one.
        Assert.Contains("Quality level: 0\nQuality level: 2\nQuality level: 5\n", Play.Out.ToString());
    }

    [Fact]
    public void Setting_sliders_reach_the_game()
    {
        Play.Load("Menu");
        Play.Run("frames 1");
        // Each setting's text is the value, a newline and a size-50 tag with the default.
        // RayLength starts at 10 because Play.Load resets StaticInfo.RayLength.
        Assert.Equal("10\n<size=50>Default: 10</size>", Play.Text("RayLength"));
        // The time scale is set to 0 and five frames run, and the later slides must still take
        // effect afterwards.
        Play.Run("slide TimeScale 0", "frames 5"); // time stops
        Play.Run("slide RayLength 20", "slide TimeScale 1.456", "slide LauncherForce 1500", "frames 5");
        Assert.Equal("20\n<size=50>Default: 10</size>", Play.Text("RayLength"));
        // The text rounds 1.456 to 1.46, while Time.timeScale keeps 1.456 exactly.
        Assert.Equal("1.46\n<size=50>Default: 1</size>", Play.Text("TimeScale"));
        Assert.Equal("1500\n<size=50>Default: 1000</size>", Play.Text("LauncherForce"));
        Assert.Equal(1.456f, Time.timeScale);
        // Six frames after the game starts, the player controller must carry the RayLength of 20
        // as both the pickup and explode range, and 1500 as the launcher force.
        Play.Run("send Menu StartSingleplayer", "frames 6");
        var player = Play.Obj("FirstPersonCharacter").GetComponent<PlayerController>();
        Assert.Equal((20, 20, 1500), (player.pickupRange, player.explodeRange, player.launcherForce));
    }
}
