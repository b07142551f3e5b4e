/*
 * Plays the GreenMeadowsScene rig through simulated touches and frame steps, then checks the
 * controller, ball, zones, timer, HUD and cameras through the Engine's printed and drawn lines.
 * Shoot holds the screen centre for a given number of frames, releases and steps once more, while
 * Trigger fires a zone on the ball and steps the engine once. Tests share static state such as
 * Global.score, Global.mode, gm_Controller.rem_time, the flags on Ball and the static targets of
 * the camera scripts, and some of them set it before Load.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The gameplay rig ("GreenMeadowsScene" and the three others), 800x1280.
public class GameplayTests : SceneTest
{
    static gm_Controller Controller => Get<gm_Controller>("controller");
    static GameObject TheBall => Find("ball(Clone)");
    static void Trigger(string zone) { Engine.Trigger(TheBall, Find(zone)); Engine.Frame(); }

    static void Shoot(int charge)
    {
        // (400, 640) is the centre of the 800x1280 screen.
        Engine.Hold(400, 640);
        Frames(charge);
        Engine.Release();
        Frames(1);
    }

    [Fact]
    public void StartPlacesBallAndFlagAndDrawsTheHud()
    {
        PlayerPrefs.SetInt("gm_high", 1234);
        Load("GreenMeadowsScene");
        // The first placement uses index 5 of both location arrays, for the ball and for the
        // samaan.
        Assert.Equal(Controller.ballLocationArray[5].transform.position, TheBall.transform.position);
        Assert.Equal(Controller.samanLocationArray[5].transform.position, Find("samaan").transform.position);
        Assert.True(Printed("audio: controller plays normal_bg (loop)"));
        // The HUD shows the timer 02 : 29, the stored best of 1234 and a 300 y distance; the arrow
        // is either rite or left.
        foreach (var item in new[] { "label \"02 : 29\"", "label \"SCORE\"", "label \"1234\"", "label \"300 y\"" })
            Assert.True(Drawn(item), item);
        Assert.True(Drawn("texture rite") || Drawn("texture left"));
        // Mode 1 replaces the Time label with a SHOTS counter.
        Global.mode = 1;
        Load("GreenMeadowsScene");
        Assert.True(Drawn("label \"SHOTS\""));
        Assert.False(Drawn("label \"Time\""));
    }

    [Fact]
    public void AimedShotLeavesTheStraightLineOnTheAimedSide()
    {
        Load("GreenMeadowsScene");
        float x = TheBall.transform.position.x;
        Engine.Hold(400, 640);
        Frames(1);
        // Eight drags to x = 100, left of centre, aim the shot left, so 40 frames after release
        // the ball's x has dropped by more than 1.
        for (int i = 0; i < 8; i++) { Engine.Drag(100, 640); Frames(1); }
        Engine.Release();
        Frames(40);
        Assert.True(TheBall.transform.position.x < x - 1);
    }

    [Fact]
    public void AimStaysInItsBandAndHoldsDuringAShot()
    {
        Load("GreenMeadowsScene");
        var aim = Controller.transform;
        // The aim band runs from 195 to 227: at 195 a drag left holds the yaw and a drag right
        // raises it, and at 227 a drag right holds it.
        aim.localEulerAngles = new Vector3(0, 195, 0);
        Engine.Hold(400, 640);
        Frames(2);
        Engine.Drag(300, 640);
        Frames(1);
        Near(195, aim.eulerAngles.y, 0.001f);
        Engine.Drag(500, 640);
        Frames(1);
        Assert.True(aim.eulerAngles.y > 195);
        aim.localEulerAngles = new Vector3(0, 227, 0);
        Engine.Drag(600, 640);
        Frames(1);
        Near(227, aim.eulerAngles.y, 0.001f);
        // Once the shot is released the aim ignores new input: a fresh hold and a drag left leave
        // the yaw at 227.
        Engine.Release();
        Frames(1);
        Engine.Hold(400, 640);
        Frames(1);
        Engine.Drag(300, 640);
        Frames(1);
        Near(227, aim.eulerAngles.y, 0.001f);
    }

    [Fact]
    public void ReleaseShootsAlongTheCameraAndCountsTheShot()
    {
        Global.mode = 1;
        Load("GreenMeadowsScene");
        Shoot(25);
        Assert.True(Printed("audio: controller one shot danda_sound"));
        Frames(11);
        var v = TheBall.rigidbody.velocity;
        // After a 25-frame charge and 11 more frames, z is near 2.5·24 = 60 (within 1.5), and z is
        // three times y.
        Near(2.5f * 24, v.z, 1.5f);
        Near(3 * v.y, v.z, 0.01f);
        // The look-at camera takes the ball first; 25 frames later the follow camera takes it
        // over, the look-at target clears and the danda is hidden.
        Assert.Equal(TheBall.transform, SmoothLookAt.target);
        Frames(25);
        Assert.Equal(TheBall.transform, SmoothFollow.target);
        Assert.Null(SmoothLookAt.target);
        Assert.False(Find("danda").activeSelf);
        Assert.True(Drawn("label \"1\""));
        Assert.False(gm_Controller.tilt);
        // tilt comes on only after 100 more frames, and then a sideways acceleration of x = 1
        // pushes the ball toward positive x within 20 frames.
        Frames(100);
        Assert.True(gm_Controller.tilt);
        Input.acceleration = new Vector3(1, 0, 0);
        Frames(20);
        Assert.True(TheBall.rigidbody.velocity.x > 0);
    }

    [Fact]
    public void WindPushesOnlyOnTheSecondHalfOfTheFlight()
    {
        Load("GreenMeadowsScene", 2);
        Ball.wind = true;
        Frames(5);
        Assert.Equal(0, TheBall.rigidbody.velocity.x);
        // For 5 frames the wind adds no x velocity; the test relies on this position lying in the
        // second half of the flight, where one frame gives a non-zero x velocity.
        TheBall.transform.position = new Vector3(998.9567f, 4.637825f, 1001.135f);
        Frames(1);
        Assert.NotEqual(0, TheBall.rigidbody.velocity.x);
    }

    /// <summary>
    /// Takes the last drawn line for a texture, such as "texture help_bg at 0,-10 size 1280x2010",
    /// and parses the number after its last 'x', which is the drawn height; it throws if that
    /// texture was never drawn.
    /// </summary>
    static float Size(string texture) =>
        float.Parse(Engine.drawn.Last(d => d.StartsWith("texture " + texture + " at")).Split('x').Last());

    [Fact]
    public void PowerSweepsUpToFiveAndBackAboutASecondEachWay()
    {
        Load("GreenMeadowsScene");
        Engine.Hold(400, 640);
        Frames(25);
        // Holding sweeps the power bar: 25 frames give about 51·2.5 = 127.5 px, 50 give 51·5 = 255
        // px, 75 return to about 127.5, and 100 end below 15 px.
        Near(51 * 2.5f, Size("pb"), 3);
        Frames(25);
        Near(51 * 5, Size("pb"), 1);
        Frames(25);
        Near(51 * 2.5f, Size("pb"), 6);
        Frames(25);
        Assert.True(Size("pb") < 15);
    }

    [Fact]
    public void ZonePaysWhenTheBallSettles()
    {
        Load("GreenMeadowsScene");
        float time = gm_Controller.rem_time;
        Trigger("1000");
        // Each Trigger costs 0.01 of rem_time, so zone 1000 shows up as +10 − 0.01.
        Near(time + 10 - 0.01f, gm_Controller.rem_time, 0.001f);
        Assert.True(Printed("audio: ball(Clone) one shot piano2"));
        Assert.Equal("ot_mat", Controller.mat.mainTexture.name);
        Assert.Equal(1000, Global.score);
        Frames(50);
        // The p1000 image grows to 51% of its 256-pixel texture height by frame 50, and the
        // controller asks for a new ball by frame 101.
        Near(256 * 0.51f, Size("p1000"), 1);
        Frames(51);
        Assert.True(Controller.gonaRegen);
    }

    [Fact]
    public void ZoneTimeBonusOnlyForTheFirstZoneBeforeALanding()
    {
        Load("GreenMeadowsScene");
        float time = gm_Controller.rem_time;
        Trigger("500");
        Trigger("3000");
        // Zone 500 adds 5 s, then 3000 adds none though it still sets th_mat; after 102 frames and
        // a terrain contact, zone 2000 adds none either.
        Near(time + 5 - 0.02f, gm_Controller.rem_time, 0.001f);
        Assert.Equal("th_mat", Controller.mat.mainTexture.name);
        Frames(102);
        Engine.Contact(TheBall, Find("Terrain"));
        Frames(1);
        time = gm_Controller.rem_time;
        Trigger("2000");
        Near(time - 0.01f, gm_Controller.rem_time, 0.001f);
    }

    [Fact]
    public void LandingOutsideEveryZoneIsAMiss()
    {
        Load("GreenMeadowsScene");
        // A weak shot (charge 5) that lands on terrain outside every zone plays misoops, shows
        // oops, keeps the score at 0 and prints Missed.
        Shoot(5);
        Frames(30);
        Engine.Contact(TheBall, Find("Terrain"));
        Frames(150);
        Assert.True(Printed("audio: ball(Clone) one shot misoops"));
        Assert.True(Drawn("texture oops"));
        Assert.Equal(0, Global.score);
        Assert.True(Printed("Missed"));
        Frames(100);
        Assert.True(Controller.gonaRegen);
    }

    [Fact]
    public void HolePaysOnceAndStopsTheCameras()
    {
        Load("GreenMeadowsScene");
        // Both camera targets are set first so the test can see the hole clear them; the second
        // hole trigger must neither add score nor replay the sound.
        SmoothFollow.target = SmoothLookAt.target = TheBall.transform;
        Trigger("hole");
        Trigger("hole");
        Assert.Equal(5000, Global.score);
        Assert.Equal(1, Count("audio: ball(Clone) one shot hole_sound"));
        Assert.True(Drawn("texture wonderful"));
        Assert.Null(SmoothFollow.target);
        Assert.Null(SmoothLookAt.target);
        Frames(100);
        Assert.True(Controller.gonaRegen);
    }

    [Fact]
    public void NewBallAtARandomLocationTwoSecondsLater()
    {
        Load("GreenMeadowsScene");
        var old = TheBall;
        // The danda is hidden and the yaw set to 200 so the test can see regeneration bring the
        // danda back and reset the yaw to 211.
        Find("danda").SetActive(false);
        Controller.transform.localEulerAngles = new Vector3(0, 200, 0);
        Ball.regenerate = true;
        Frames(99);
        // The old ball is still alive after 99 frames and destroyed by frame 101, and randomNumber
        // then gives the index of the new placement.
        Assert.True(old);
        Frames(2);
        Assert.False(old);
        int i = Controller.randomNumber;
        Assert.Equal(Controller.ballLocationArray[i].transform.position, TheBall.transform.position);
        Assert.Equal(Controller.samanLocationArray[i].transform.position, Find("samaan").transform.position);
        Assert.True(Find("danda").activeSelf);
        Near(211, Controller.transform.eulerAngles.y, 0.01f);
        Assert.Equal("normal", Controller.mat.mainTexture.name);
    }

    [Theory]
    [InlineData(700, 500, 700)]
    [InlineData(300, 500, 500)]
    public void TimeRunsOutAndABeatenBestIsSaved(int score, int best, int saved)
    {
        PlayerPrefs.SetInt("gm_high", best);
        Load("GreenMeadowsScene", 100);
        Near(149, gm_Controller.rem_time, 0.01f);
        for (int i = 0; i < 10; i++) Click(400, 1000);
        // Ten clicks at (400,1000) take rem_time from 149 down to 148.9, 0.01 each.
        Near(148.9f, gm_Controller.rem_time, 0.01f);
        // At 1.005 one frame still passes with timeScale 1; the next ends the game with timeScale
        // 0, the best saved, GAME OVER and a Heyzap interstitial, and the gameover screen follows
        // a frame later.
        gm_Controller.rem_time = 1.005f;
        Global.score = score;
        Frames(1);
        Assert.Equal(1, Time.timeScale);
        Frames(1);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(saved, PlayerPrefs.GetInt("gm_high"));
        Assert.True(Printed("GAME OVER") && Printed("ad: Heyzap interstitial asked"));
        Frames(1);
        Assert.True(Drawn("texture gameover"));
        // On the end screen, (529,697) restarts the scene and resumes time, and (264,697) loads
        // main_menu.
        Click(529, 697);
        Frames(1);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("GreenMeadowsScene", Application.loadedLevelName);
        gm_Controller.rem_time = 0;
        Frames(2);
        Click(264, 697);
        Assert.Equal("main_menu", Application.loadedLevelName);
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Load("GreenMeadowsScene");
        // (735,240) pauses: it stops time, draws gamepaused and asks for a Chartboost
        // interstitial; Escape resumes, and so does (653,358).
        Click(735, 240);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Drawn("texture gamepaused"));
        Assert.True(Printed("ad: Chartboost interstitial asked at Default"));
        Escape();
        Assert.Equal(1, Time.timeScale);
        Click(735, 240);
        Click(653, 358);
        Assert.Equal(1, Time.timeScale);
        Assert.False(gm_Controller.isGamePaused);
        // Escape toggles the pause on and off; by this point the Chartboost init has been printed.
        Escape();
        Assert.True(gm_Controller.isGamePaused);
        Assert.True(Printed("ad: Chartboost init CHARTBOOST_APP_ID"));
        Escape();
        Assert.False(gm_Controller.isGamePaused);
        Escape();
        // From the pause screen, (529,697) replaces the ball with a new one and (264,697) leaves
        // for main_menu, as on the game-over screen.
        var old = TheBall;
        Click(529, 697);
        Frames(1);
        Assert.False(old);
        Assert.True(TheBall);
        Escape();
        Click(264, 697);
        Assert.Equal("main_menu", Application.loadedLevelName);
    }

    [Fact]
    public void CamerasFollowAndLookAtTheirTarget()
    {
        Load("GreenMeadowsScene");
        var camera = Find("Main Camera").transform;
        var start = camera.position;
        Frames(10);
        // With neither target set, the camera does not move.
        Assert.Equal(start, camera.position);
        var target = TheBall.transform;
        SmoothLookAt.target = target;
        target.position += new Vector3(20, 0, 0);
        Frames(50);
        Assert.True(camera.forward.x > 0.5f);
        SmoothLookAt.target = null;
        SmoothFollow.target = target;
        Frames(100);
        // Following puts the camera 10 behind and 5 above the target within 100 frames.
        Near(target.position.z - 10, camera.position.z, 0.5f);
        Near(target.position.y + 5, camera.position.y, 0.5f);
        // thapa raises the follow distance to about 25 after 75 frames, and 80 frames later it is
        // back at 20 and thapa has cleared.
        Ball.thapa = true;
        Frames(75);
        Near(25, SmoothFollow.distance, 0.1f);
        Frames(80);
        Assert.Equal(20, SmoothFollow.distance);
        Assert.False(Ball.thapa);
    }
}
