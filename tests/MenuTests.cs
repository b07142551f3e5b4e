/*
 * Clicks through the menu scene and checks what was drawn or printed, what PlayerPrefs holds, and
 * the static choices kept by banda, controller and menu. Play starts a run of steps that Next
 * advances, Forward pages and Pick chooses from: character, its material, course, weather, stick,
 * then name. The last Next saves the name and loads the chosen course.
 */
using UnityEngine;
using Xunit;

// Scene "menu", 1280x800: button centres in screen pixels.
public class MenuTests : SceneTest
{
    static void Play() => Click(474, 625);
    static void Next() => Click(1163, 650);
    static void Forward() => Click(1102, 406);
    static void Pick() => Click(640, 400);
    static menu Menu => Get<menu>("Main Camera");

    [Fact]
    public void StartRestoresSavedChoices()
    {
        // At Load, the saved stik, banda and name come back as banda.danda_set,
        // controller.banda_set and controller.naam.
        PlayerPrefs.SetInt("stik", 2);
        PlayerPrefs.SetInt("banda", 1);
        PlayerPrefs.SetString("name", "Bob");
        Load("menu");
        Assert.Equal(2, banda.danda_set);
        Assert.Equal(1, controller.banda_set);
        Assert.Equal("Bob", controller.naam);
        Assert.True(Printed("audio: Main Camera plays bg_music (loop)"));
        Assert.True(Printed("ad: banner load asked"));
        Assert.True(Printed("analytics: screen Welcome Menu"));
    }

    [Theory]
    [InlineData(5, 2, 1, 5, 2)]
    [InlineData(5, 1, 0, 5, 1)]
    [InlineData(3, 1, 2, 3, 1)]
    [InlineData(7, 9, 0, 5, 1)]
    public void WeatherPairMapsToWeatherAndUnknownPairsAreRewritten(int c, int w, int weather, int savedC, int savedW)
    {
        PlayerPrefs.SetInt("c", c);
        PlayerPrefs.SetInt("w", w);
        Load("menu");
        Assert.Equal(weather, banda.weather_num);
        Assert.Equal((savedC, savedW), (PlayerPrefs.GetInt("c"), PlayerPrefs.GetInt("w")));
    }

    [Fact]
    public void MainScreenButtonsAndHelpScrolling()
    {
        Load("menu");
        // Top bar: (705,70) is music, (835,70) sound, (455,70) share and (580,70) help; (806,625)
        // opens the store search and (1249,769) the privacy policy.
        Click(705, 70);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.False(Get<AudioSource>("Main Camera").isPlaying);
        Click(835, 70);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Click(455, 70);
        Assert.True(Printed("analytics: button Share") && Printed("share: share sheet asked"));
        Click(806, 625);
        Assert.True(Printed("open url market://search?q=pub:Example Studio"));
        Click(1249, 769);
        Assert.True(Printed("analytics: button Privacy Policy"));
        Click(580, 70);
        Assert.True(Printed("analytics: button help"));
        // A drag up of 100 px moves the 2010-px help_bg to y = -10; held for 200 frames it stops
        // at -1210, which is 800 − 2010, its bottom edge on the 800-px screen; a drag down brings
        // it back to 0.
        Engine.Hold(600, 400);
        Frames(1);
        Engine.Drag(600, 300);
        Frames(1);
        Assert.True(Drawn("texture help_bg at 0,-10 size 1280x2010"));
        Frames(200);
        Assert.True(Drawn("texture help_bg at 0,-1210 "));
        Engine.Release();
        Engine.Hold(600, 300);
        Frames(1);
        Engine.Drag(600, 700);
        Frames(40);
        Assert.True(Drawn("texture help_bg at 0,0 "));
    }

    [Fact]
    public void PlayWalksTheStepsWithNext()
    {
        Load("menu");
        Play();
        Frames(1);
        var characters = Find("characters").transform;
        Assert.True(characters.gameObject.activeSelf && characters.GetChild(0).gameObject.activeSelf);
        Forward();
        Assert.True(characters.GetChild(1).gameObject.activeSelf);
        // Picking the second character stores banda 1; on the next step Forward shows vincent2 and
        // Pick stores banda_mat 1.
        Pick();
        Assert.Equal(1, PlayerPrefs.GetInt("banda"));
        Next();
        Forward();
        Assert.Equal("vincent2", Menu.vincent_mat.mainTexture.name);
        Pick();
        Assert.Equal(1, PlayerPrefs.GetInt("banda_mat"));
        Next();
        Frames(1);
        Assert.False(characters.gameObject.activeSelf);
        Pick();
        Assert.Equal("par3", PlayerPrefs.GetString("course"));
        Next();
        // (936,400) picks weather 1 with c 5 and w 2 and draws the tick at (770,200).
        Click(936, 400);
        Assert.Equal((5, 2, 1), (PlayerPrefs.GetInt("c"), PlayerPrefs.GetInt("w"), banda.weather_num));
        Assert.True(Drawn("texture tick at 770,200"));
        Next();
        Forward();
        Pick();
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("stik"), banda.danda_set));
        Next();
        Assert.True(Drawn("text-field"));
    }

    [Fact]
    public void LockedCoursesIgnoreClicksUntilBought()
    {
        Load("menu");
        Play();
        Next();
        Next();
        // One Forward from par3 reaches par4 (key oakmont), two reach par5 (key cypress); both
        // show taala and ignore Pick until their key is 1, and (166,406) steps back.
        Forward();
        Pick();
        Assert.True(Drawn("texture taala"));
        Forward();
        Pick();
        Assert.Equal("", PlayerPrefs.GetString("course"));
        PlayerPrefs.SetInt("cypress", 1);
        Pick();
        Assert.Equal("par5", PlayerPrefs.GetString("course"));
        Assert.False(Drawn("texture taala"));
        PlayerPrefs.SetInt("oakmont", 1);
        Click(166, 406);
        Pick();
        Assert.Equal("par4", PlayerPrefs.GetString("course"));
    }

    [Fact]
    public void NameSavesAndLoadsTheCourse()
    {
        Load("menu");
        var m = Menu;
        Play();
        Next();
        Forward();
        Forward();
        // Two Forwards on the material step give mail_top3; four Nexts then reach the name field,
        // and Next there saves Sam, sets first_play, resets banda.hole and the texture to
        // mail_top1, and loads par3.
        Assert.Equal("mail_top3", m.mail_top_mat.mainTexture.name);
        for (int i = 0; i < 4; i++) Next();
        Engine.Type("Sam");
        Frames(1);
        Next();
        Assert.Equal(("Sam", 1, 0), (PlayerPrefs.GetString("name"), PlayerPrefs.GetInt("first_play"), banda.hole));
        Assert.Equal("mail_top1", m.mail_top_mat.mainTexture.name);
        Assert.True(Drawn("texture load_bg"));
        Assert.Equal("par3", Application.loadedLevelName);
    }

    [Fact]
    public void NameNeedsThreeCharactersAndIsCutToNine()
    {
        PlayerPrefs.SetInt("first_play", 1);
        Load("menu");
        Play();
        Next();
        Engine.Type("Al");
        Frames(1);
        // A two-letter name leaves no next button; "\b\b" erases it, and the eleven-letter name is
        // stored as its first nine.
        Assert.False(Drawn("button next "));
        Engine.Type("\b\bChristopher");
        Frames(1);
        Next();
        Assert.Equal("Christoph", PlayerPrefs.GetString("name"));
    }

    [Fact]
    public void AfterTheFirstPlayTabsAndShortcutWork()
    {
        PlayerPrefs.SetString("course", "par5");
        PlayerPrefs.SetString("name", "Bob");
        Load("menu");
        Play();
        // The tab at (930,53) gives sel_character_tex until first_play is 1 and sel_weather_tex
        // after that; from there two Nexts show the saved name and load the saved course.
        Click(930, 53);
        Assert.True(Drawn("texture sel_character_tex"));
        PlayerPrefs.SetInt("first_play", 1);
        Click(930, 53);
        Assert.True(Drawn("texture sel_weather_tex"));
        Next();
        Assert.True(Drawn("text-field \"Bob\""));
        Next();
        Assert.Equal("par5", Application.loadedLevelName);
    }

    [Fact]
    public void BackAndEscapeStepBackAndQuit()
    {
        PlayerPrefs.SetInt("first_play", 1);
        Load("menu");
        Play();
        // (123,650) is Back: like Escape, it returns from the first step to patti and from later
        // steps to play_play; from patti, Escape opens quit_bg, where (749,472) cancels and
        // (531,472) quits.
        Click(123, 650);
        Assert.True(Drawn("texture patti"));
        Play();
        Escape();
        Assert.True(Drawn("texture patti"));
        Play();
        Next();
        Escape();
        Assert.True(Drawn("button play_play"));
        Next();
        Click(123, 650);
        Assert.True(Drawn("button play_play"));
        Escape();
        Escape();
        Assert.True(Drawn("texture quit_bg"));
        Click(749, 472);
        Assert.True(Drawn("texture patti"));
        Escape();
        Click(531, 472);
        Assert.True(Engine.quit && Printed("analytics: button Quit_YES"));
    }
}
