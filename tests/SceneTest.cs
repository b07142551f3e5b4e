/*
 * Gives xUnit test classes a constructor that returns the engine and the game's static fields to
 * known values, plus helpers that load scenes, run frames, send input and query results. Parallel
 * runs are turned off for the assembly because all this state is static and shared.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from cleared PlayerPrefs and statics, and drives a scene as the example host builds it.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.echo = false;
        Engine.Reset();
        // Later scene loads requested through Engine.LoadScene are built by Scenes.Build.
        Engine.loader = Scenes.Build;
        PlayerPrefs.Open(null);
        Global.score = Global.mode = 0;
        gm_Controller.splash = gm_Controller.tilt = Ball.regenerate = Ball.thapa = false;
        SmoothFollow.target = SmoothLookAt.target = null;
        SmoothFollow.distance = 10;
        banda.ball_stop = banda.water_hazard = banda.out_bounds = banda.ball_hole = banda.is_putter = false;
        // These indices start at -1 rather than 0.
        banda.weather_num = banda.danda_set = banda.hole = controller.banda_set = -1;
    }

    protected static void Load(string scene, int frames = 1) { Engine.LoadScene(scene); Frames(frames); }
    protected static void Frames(int n) { for (; n > 0; n--) Engine.Frame(); }
    /// <summary>
    /// Click and Escape each run one frame so the input is handled before the test inspects state.
    /// </summary>
    protected static void Click(float x, float y) { Engine.Click(x, y); Engine.Frame(); }
    protected static void Escape() { Engine.Key(KeyCode.Escape); Engine.Frame(); }
    protected static GameObject Find(string name) => Engine.Find(name);
    protected static T Get<T>(string name) where T : Component => Engine.Find(name).GetComponent<T>();
    /// <summary>
    /// Matches by prefix, so "Ball" also matches any drawn entry starting with "Ball".
    /// </summary>
    protected static bool Drawn(string what) => Engine.drawn.Any(d => d.StartsWith(what));
    protected static bool Printed(string line) => Engine.log.Contains(line);
    protected static int Count(string line) => Engine.log.Count(l => l == line);
    /// <summary>
    /// Passes when the gap is at most within, e.g. expected 1 and actual 1.04 passes with the
    /// default 0.05.
    /// </summary>
    protected static void Near(float expected, float actual, float within = 0.05f) =>
        Assert.True(System.Math.Abs(expected - actual) <= within, $"expected {expected}, got {actual}");
}
