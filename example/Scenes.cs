// The example host's scenes: each builds the objects its scene file would hold, wires the
// scripts' public fields, and fills every missing piece of art or sound with a blank placeholder
// named after its field.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Holds every component that Make has added since the last Build. Build clears it first, so
    /// only the new scene's fields get placeholders.
    /// </summary>
    static readonly List<Component> made = new List<Component>();
    /// <summary>
    /// Types are matched exactly, so a field typed as a subclass of these stays null.
    /// </summary>
    static readonly System.Type[] art = { typeof(Texture), typeof(GUIStyle), typeof(AudioClip), typeof(Material), typeof(Sprite) };

    public static void Build(string name)
    {
        made.Clear();
        switch (name)
        {
            case "main_menu": MainMenu(); break;
            case "GreenMeadowsScene": case "GreenParkScene": case "GolfGroundScene": case "green_meadows": Gameplay(); break;
            case "menu": Menu(); break;
            case "par3": case "par4": case "par5": Course(); break;
            // An unknown name logs and returns before any placeholder pass. LoadScene has already
            // destroyed the old objects, so the scene stays empty.
            default: Debug.LogError("Level '" + name + "' couldn't be loaded"); return;
        }
        // This runs after the scene code has wired its fields, so only fields that are still null
        // get a placeholder. For example, mat in Gameplay keeps the shared Material.
        foreach (var c in made)
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (art.Contains(f.FieldType) && f.GetValue(c) == null)
                {
                    var placeholder = System.Activator.CreateInstance(f.FieldType);
                    // The style's name matters because GUI.Button reports a button by its style
                    // name in Engine.drawn.
                    if (placeholder is Object o) o.name = f.Name; else ((GUIStyle)placeholder).name = f.Name;
                    f.SetValue(c, placeholder);
                }
    }

    static GameObject Make(string name, Vector3 position, bool prefab, params System.Type[] types)
    {
        var go = new GameObject(name, prefab);
        go.transform.position = position;
        foreach (var t in types) made.Add(go.AddComponent(t));
        return go;
    }

    static GameObject Make(string name, params System.Type[] types) => Make(name, Vector3.zero, false, types);

    static GameObject Camera(Vector3 position, params System.Type[] types)
    {
        var cam = Make("Main Camera", position, false, types.Prepend(typeof(Camera)).ToArray());
        cam.tag = "MainCamera";
        return cam;
    }

    static void MainMenu()
    {
        // Input flips pointer Y using Screen.height, so each scene sets its size before its first
        // frame: portrait here and in Gameplay, landscape in Menu and Course.
        Screen.width = 800; Screen.height = 1280;
        Camera(new Vector3(0, 10, -20), typeof(AudioSource), typeof(main_menu));
    }

    // One rig for the four gameplay scenes.
    static void Gameplay()
    {
        Screen.width = 800; Screen.height = 1280;
        var mat = new Material { name = "ball" };
        var flags = new GameObject[6];
        var tees = new GameObject[6];
        // The holes lie about the point gm_Controller measures to; the sixth is on it.
        for (int i = 0; i < 6; i++)
        {
            // Flag i sits at x 923.9567 + 15i, which runs from about 924 for flag 0 to about 999
            // for flag 5, all at the same height and z.
            var flag = new Vector3(923.9567f + 15 * i, 4.637825f, 1001.135f);
            flags[i] = Make("flag location " + i, flag, false);
            // Each tee is 300 − 20·(i mod 5) behind its flag in z: 300 for holes 0 and 5, then
            // 280, 260 and 240 for holes 1 to 3, and 220 for hole 4.
            tees[i] = Make("ball location " + i, flag - new Vector3(0, 0, 300 - 20 * (i % 5)), false);
        }
        var cam = Camera(tees[5].transform.position + new Vector3(0, 5, -10), typeof(SmoothFollow), typeof(SmoothLookAt));

        var ball = Make("ball", Vector3.zero, true, typeof(Ball), typeof(Rigidbody), typeof(Collider), typeof(AudioSource));
        // The same Material goes to the ball and to the controller, so both hold one instance.
        ball.GetComponent<Ball>().mat = mat;

        var gm = Make("controller", new Vector3(2.960413f, -3.35012f, 6.129286f), false, typeof(gm_Controller), typeof(AudioSource));
        // The controller, the stick and banda all share the 211-degree yaw.
        gm.transform.localEulerAngles = new Vector3(0, 211, 0);
        // The camera turns with the aim, so the shot goes where it faces.
        cam.transform.SetParent(gm.transform);
        var stick = Make("danda", new Vector3(2.822683f, -2.140943f, 4.26461f), false, typeof(danda));
        stick.transform.localEulerAngles = new Vector3(270, 211, 0);
        var controller = gm.GetComponent<gm_Controller>();
        controller.ball_pre = ball;
        controller.danda = stick;
        controller.banda = Make("banda", new Vector3(2.5f, -3.35f, 6.5f), false, typeof(banda));
        controller.banda.transform.localEulerAngles = new Vector3(0, 211, 0);
        controller.samaan = Make("samaan");
        // flag_tar is samaan's own transform, so moving samaan moves the target.
        controller.flag_tar = controller.samaan.transform;
        controller.samanLocationArray = flags;
        controller.ballLocationArray = tees;
        controller.mat = mat;

        // Terrain is a solid collider, so after "contact Terrain" the engine treats the ball as
        // grounded and applies sliding friction.
        Make("Terrain", typeof(Collider));
        // All five triggers sit on the sixth flag and are marked as triggers, so the engine never
        // counts them as ground. The host reaches each one by name with the trigger command.
        foreach (var trigger in new[] { "500", "1000", "2000", "3000", "hole" })
            Make(trigger, flags[5].transform.position, false, typeof(Collider)).GetComponent<Collider>().isTrigger = true;
    }

    static void Menu()
    {
        Screen.width = 1280; Screen.height = 800;
        var cam = Camera(new Vector3(0, 2, -6), typeof(AudioSource), typeof(menu), typeof(Analytics));
        var m = cam.GetComponent<menu>();
        m.characters = Make("characters");
        Make("mail").transform.SetParent(m.characters.transform);
        Make("vincent").transform.SetParent(m.characters.transform);
        m.background = Make("background", typeof(SpriteRenderer));
    }

    // One rig for the three courses.
    static void Course()
    {
        Screen.width = 1280; Screen.height = 800;
        var prefab = Make("golf ball-03", Vector3.zero, true, typeof(ball_script), typeof(Rigidbody), typeof(Collider));
        var script = prefab.GetComponent<ball_script>();
        script.water_fountain = Make("water_fountain", Vector3.zero, true);
        script.water_splash = Make("water_splash", Vector3.zero, true);
        // The ball is a copy of the prefab at (0, 1, 0), which puts it 300 short of the flag in z.
        var ball = (GameObject)Object.Instantiate(prefab, new Vector3(0, 1, 0), Quaternion.identity);
        var flag = Make("flag", new Vector3(0, 0, 300), false);

        var aim = Camera(new Vector3(0, 6, -10), typeof(AutoAim)).GetComponent<AutoAim>();
        aim.target = ball.transform;
        aim.target_look = flag.transform;
        aim.rotationDamping = 3;

        Make("Water", typeof(pani), typeof(Collider)).GetComponent<pani>().cheent = Make("cheent", Vector3.zero, true);
        // Each name gets a plain collider that the contact and trigger commands can find by name.
        foreach (var name in new[] { "Terrain", "bunker", "range", "hole" }) Make(name, typeof(Collider));
        Make("danda", typeof(danda));
        Make("banda", typeof(banda));
    }
}
