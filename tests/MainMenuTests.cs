/*
 * Clicks through the main_menu scene and checks what was drawn or printed, what PlayerPrefs and
 * Global hold, and which level was loaded. Play opens the play screen; Courses loads the scene,
 * presses Play and then opens the course list at (400,790).
 */
using UnityEngine;
using Xunit;

// Scene "main_menu", 800x1280: button centres in screen pixels.
public class MainMenuTests : SceneTest
{
    static void Play() => Click(405, 625);
    static void Courses() { Load("main_menu", 2); Play(); Click(400, 790); }

    [Fact]
    public void SplashThenPlayScreenWithMusicAndBanner()
    {
        Load("main_menu");
        Assert.True(Drawn("texture splash"));
        Assert.True(Printed("ad: banner set up for section YOUR_AD_SECTION_ID"));
        // The splash lasts only through the load; one more frame shows the play button and starts
        // the looping bg_music.
        Frames(1);
        Assert.True(Drawn("button play"));
        Assert.False(Drawn("texture splash"));
        Assert.True(Printed("audio: Main Camera plays bg_music (loop)"));
    }

    [Fact]
    public void ComingBackFromAGameSkipsTheSplash()
    {
        // With gm_Controller.splash set, the menu opens straight on the play button and does not
        // load the banner.
        gm_Controller.splash = true;
        Load("main_menu");
        Assert.True(Drawn("button play"));
        Assert.False(Printed("ad: banner load asked"));
    }

    [Fact]
    public void MusicAndSoundButtonsFlipTheirKeys()
    {
        Load("main_menu", 2);
        // (678,1019) flips music and (678,889) flips sound: 1 means off, which stops the music,
        // and while sound is 1 a click plays no click_sound.
        Click(678, 1019);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.False(Get<AudioSource>("Main Camera").isPlaying);
        Click(678, 889);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        int clicks = Count("audio: Main Camera one shot click_sound");
        Click(678, 1019);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(Get<AudioSource>("Main Camera").isPlaying);
        Assert.Equal(clicks, Count("audio: Main Camera one shot click_sound"));
        Click(678, 889);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
    }

    [Fact]
    public void HelpAndBack()
    {
        Load("main_menu", 2);
        Click(678, 1144);
        Assert.True(Drawn("texture help_text"));
        Click(400, 1137);
        Assert.True(Drawn("button play"));
    }

    [Fact]
    public void FirstCourseLoadsAndLockedOnesShowTheirPanels()
    {
        Courses();
        // (400,736) and (400,966) are locked courses that open their unlock panels, (400,1133)
        // closes a panel, and (400,506) loads GolfGroundScene.
        Click(400, 736);
        Assert.True(Drawn("texture unlockGM"));
        Click(400, 1133);
        Assert.True(Drawn("button btn_greenparkLocked"));
        Click(400, 966);
        Assert.True(Drawn("texture unlockGP"));
        Click(400, 1133);
        Click(400, 506);
        Assert.Equal("GolfGroundScene", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(25000, 736, "main_menu")]
    [InlineData(25001, 736, "GreenMeadowsScene")]
    [InlineData(50000, 966, "main_menu")]
    [InlineData(50001, 966, "GreenParkScene")]
    public void CoursesUnlockAboveTheirBest(int best, float y, string loaded)
    {
        PlayerPrefs.SetInt("gm_high", best);
        Courses();
        Click(400, y);
        Assert.Equal(loaded, Application.loadedLevelName);
    }

    [Fact]
    public void ModeScreen()
    {
        // With mode 1, Play leads to a mode screen: (400,790) picks mode 0 and the course list,
        // Escape and (400,983) return to play, and (400,606) picks mode 1 and loads green_meadows.
        Global.mode = 1;
        Load("main_menu", 2);
        Play();
        Assert.True(Drawn("button btn_practice"));
        Click(400, 790);
        Assert.Equal(0, Global.mode);
        Assert.True(Drawn("button btn_golfground"));
        Escape();
        Click(400, 983);
        Assert.True(Drawn("button play"));
        Play();
        Click(400, 606);
        Assert.Equal(1, Global.mode);
        Assert.Equal("green_meadows", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeStepsBackAndQuits()
    {
        Load("main_menu", 2);
        // Escape takes help back to play, and from play opens the quit dialog, where (511,705)
        // cancels and (293,705) quits.
        Click(678, 1144);
        Escape();
        Assert.True(Drawn("button play"));
        Escape();
        Assert.True(Drawn("texture quit_bg"));
        Click(511, 705);
        Assert.True(Drawn("button play"));
        Escape();
        Click(293, 705);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void StorePageAndTurningCamera()
    {
        Load("main_menu", 2);
        var camera = Find("Main Camera").transform;
        var start = camera.position;
        // (128,1150) opens the store page, and after 47 frames the camera has turned to yaw 350
        // without moving.
        Click(128, 1150);
        Assert.True(Printed("open url https://play.google.com/store/apps/developer?id=Example+Games"));
        Frames(47);
        Near(350, camera.eulerAngles.y, 0.1f);
        Assert.Equal(start, camera.position);
    }
}
