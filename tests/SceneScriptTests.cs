/*
 * Loads the keys scene or builds small rigs, steps frames and checks each scene script by its
 * visible effect: which objects are active, which clips are enabled, where objects have moved,
 * which material a panel shows, what the menu draws and whether the player stops. Each run length
 * places an assertion between two points where a script's phase is expected to change.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneScriptTests : GameTest
{
    static bool Active(string name) { return Named(name).activeInHierarchy; }

    [Fact]
    public void KeysSwitchTheCaterpillarScenes()
    {
        Load("keys");
        // Right after loading, none of the six Dande objects is active itself; pressing 2 after 1
        // is then expected to leave Dande1 inactive.
        Assert.DoesNotContain(Enumerable.Range(1, 6), n => Named("Dande" + n).activeSelf);
        Input.SetKeyDown("1");
        Run(0.1f);
        Input.SetKeyDown("2");
        Run(0.1f);
        Assert.False(Active("Dande1"));
        GameObject cata1 = Named("Dande2").transform.Find("Cata1").gameObject;
        GameObject cata2 = Named("Dande2").transform.Find("Cata2").gameObject;
        // Scene two's timeline as asserted: at 2 s Cata1 plays Look_Up near x = 0, at 5 s Cata2 is
        // active, at 9 s it has climbed above y = 0.1, a second later it has moved less than 0.05,
        // and at 20 s both are hidden.
        Run(2);
        Assert.True(cata1.GetComponent<Animation>()["Look_Up"].enabled);
        Assert.InRange(cata1.transform.position.x, -0.01f, 0.02f);
        Run(3);
        Assert.True(cata2.activeSelf);
        Run(4);
        Assert.True(cata2.transform.position.y > 0.1f);
        Vector3 climbed = cata2.transform.position;
        Run(1);
        Assert.True(Vector3.Distance(climbed, cata2.transform.position) < 0.05f);
        Run(10);
        Assert.False(cata1.activeSelf || cata2.activeSelf);

        Input.SetKeyDown("3");
        // 15.2 s into scene three, Cata1 is hidden while Cocoon and Ant1 are shown; 4 s later Ant1
        // is within 0.01 of Cocoon.
        Run(15.2f);
        Transform scene3 = Named("Dande3").transform;
        Assert.False(scene3.Find("Cata1").gameObject.activeSelf);
        Assert.True(scene3.Find("Cocoon").gameObject.activeSelf && scene3.Find("Ant1").gameObject.activeSelf);
        Run(4);
        Assert.True(Vector3.Distance(scene3.Find("Ant1").position, scene3.Find("Cocoon").position) < 0.01f);
    }

    [Fact]
    public void SingleCreatureAnimations()
    {
        Load("keys");
        foreach (string key in new[] { "1", "6" }) Input.SetKeyDown(key);
        Run(1);
        GameObject walker = Named("Catapillar");
        // Both keys go down before a single frame; after 1 s Catapillar lies between x -3.2 and
        // -2.9 playing Look_Up, and cata sits at its parent's origin.
        Assert.True(walker.transform.position.x >= -3.2f && walker.transform.position.x < -2.9f);
        Assert.True(walker.GetComponent<Animation>()["Look_Up"].enabled);
        Assert.Equal(Vector3.zero, Named("cata").transform.localPosition);
        Named("Dande6").SendMessage("start_animation");
        // 4.5 s after start_animation no clip plays, cata is hidden and cocoon is shown beyond
        // local x 0.35.
        Run(4.5f);
        Assert.False(walker.GetComponent<Animation>().isPlaying);
        Assert.False(Named("cata").activeSelf);
        Assert.True(Named("cocoon").activeSelf);
        Assert.True(Named("cocoon").transform.localPosition.x > 0.35f);

        Input.SetKeyDown("5");
        Run(0.1f);
        GameObject sleeper = Named("Sleeper");
        sleeper.SendMessage("start_animation");
        // Sleeper's phases as checked: Sleeping at 4.9 s, Wake_up at 5.1 s, Walking at 7.1 s,
        // still active and turned away from identity at 20.9 s, and hidden by 21.3 s.
        Run(4.9f);
        Assert.True(sleeper.GetComponent<Animation>()["Sleeping"].enabled);
        Run(0.2f);
        Assert.True(sleeper.GetComponent<Animation>()["Wake_up"].enabled);
        Run(2);
        Assert.True(sleeper.GetComponent<Animation>()["Walking"].enabled);
        Run(13.8f);
        Assert.True(sleeper.activeSelf);
        Assert.NotEqual(Quaternion.identity.w, sleeper.transform.rotation.w);
        Run(0.4f);
        Assert.False(sleeper.activeSelf);
    }

    [Fact]
    public void ButterfliesRoamBetweenPoints()
    {
        Vector3[] points = { new Vector3(2, 0, 0), new Vector3(-2, 1, 0) };
        GameObject butterfly = Make("butterfly");
        ButterflyBehaviour roaming = butterfly.AddComponent<ButterflyBehaviour>();
        roaming.PositionArray = points.Select(p => Make("point", null, p).transform).ToArray();
        Clips(butterfly, "Take 001", 0.5f);
        butterfly_roam roam = Add<butterfly_roam>("roamer");
        Clips(roam.gameObject, "Take 001", 0.5f);
        bool[] visited = new bool[2];
        int playing = 0;
        // 1000 frames of 0.02 s make 20 s; a point counts as visited only on a frame where the
        // position compares equal to it, and the roamer's clip must be enabled on more than 900 of
        // those frames.
        for (int frame = 0; frame < 1000; frame++)
        {
            Player.Frame(0.02f);
            for (int i = 0; i < 2; i++) visited[i] |= butterfly.transform.position == points[i];
            playing += roam.GetComponent<Animation>()["Take 001"].enabled ? 1 : 0;
        }
        Assert.True(visited[0] && visited[1]);
        Assert.True(playing > 900);
    }

    [Fact]
    public void FrameAnimations()
    {
        Material[] frames = Enumerable.Range(0, 4).Select(i => new Material("f" + i)).ToArray();
        GameObject panel = Make("panel");
        panel.AddComponent<Renderer>();
        FrameAnimate forward = Add<FrameAnimate>("forward");
        forward.materials = frames;
        forward.Panel_Front = panel;
        forward.auto_start = true;
        forward.frame_interval = 0.1f;
        // Four frames 0.1 s apart: after 0.5 s the panel has reached the last frame, f3, and still
        // shows it.
        Run(0.5f);
        Assert.Equal("f3", panel.GetComponent<Renderer>().sharedMaterial.name);
        forward.forward_flag = false;
        // With forward_flag false the run goes back to f0; with loop also set, the reversed run is
        // expected at f3 about 0.1 s later, wrapping past f0.
        forward.set_animation_state(true);
        Run(0.31f);
        Assert.Equal("f0", panel.GetComponent<Renderer>().sharedMaterial.name);
        forward.loop = true;
        forward.set_animation_state(true);
        Run(0.11f);
        Assert.Equal("f3", panel.GetComponent<Renderer>().sharedMaterial.name);

        // Registering dandelion_scene to build one object named reloaded lets the later check,
        // that it is the only object left, show the scene was loaded once IsOldButterflyVersion
        // was off.
        Player.Scenes["dandelion_scene"] = () => Make("reloaded");
        animate_frames surface = Add<animate_frames>("surface");
        surface.materials = frames;
        surface.animating_flag = true;
        surface.IsOldButterflyVersion = true;
        Run(1.7f);
        Assert.Equal("f0", surface.GetComponent<Renderer>().sharedMaterial.name);
        surface.IsOldButterflyVersion = false;
        Run(1.6f);
        Assert.Equal(new[] { "reloaded" }, Player.Objects.Select(o => o.name));

        SceneBehaviour painting = Add<SceneBehaviour>("painting");
        painting.materials = frames;
        painting.frame_interval = 0.5f;
        painting.Panel_Front = Make("front");
        painting.Panel_Back = Make("back");
        Renderer front = painting.Panel_Front.AddComponent<Renderer>();
        painting.Panel_Back.AddComponent<Renderer>();
        // The hashtable names frames 0, 1 and 2: at 0.26 s, about half the 0.5 s interval, the
        // front shows f0 at alpha near 0.5, at 0.76 s f1, and at 1.76 s still f1, with f2 on the
        // back panel.
        painting.gameObject.SendMessage("iTweenMood_FrameSwitch", new Hashtable { { "IndexStart", 0 }, { "IndexMid", 1 }, { "IndexEnd", 2 }, { "nIndexNow", 0 }, { "isLoop", true } });
        Run(0.26f);
        Assert.Equal("f0", front.sharedMaterial.name);
        Assert.InRange(front.sharedMaterial.color.a, 0.4f, 0.6f);
        Run(0.5f);
        Assert.Equal("f1", front.sharedMaterial.name);
        Run(1);
        Assert.Equal("f1", front.sharedMaterial.name);
        Assert.Equal("f2", painting.Panel_Back.GetComponent<Renderer>().sharedMaterial.name);
    }

    [Fact]
    public void GazeTriggersSetTheAnimatingFlag()
    {
        Camera camera = MainCamera();
        SceneBehaviour scene = Add<SceneBehaviour>("painting");
        scene.materials = new[] { new Material("frame") };
        GameObject target = Make("target", null, new Vector3(0, 0, 5));
        // The target alone sits on layer 8, and both casters get the mask 1 << 8 = 256, which
        // selects only that layer.
        target.layer = 8;
        target.AddComponent<SphereCollider>();
        capcast cast = Add<capcast>("capcast");
        cast.camera = camera.gameObject;
        cast.sphere1 = Make("s1", null, new Vector3(-0.5f, 0, 0));
        cast.sphere2 = Make("s2", null, new Vector3(0.5f, 0, 0));
        cast.obj_to_chg = scene.gameObject;
        cast.layer = 1 << 8;
        sphere_cast ray = Add<sphere_cast>("gaze");
        ray.transform.position = new Vector3(0, 0, 2);
        ray.ar_cam = camera.gameObject;
        ray.obj_to_chg = scene.gameObject;
        ray.animating_plane = Make("plane", null, new Vector3(0, 0, 3));
        ray.animating_plane.AddComponent<Renderer>();
        ray.particle_system_parent = Make("particles");
        ParticleSystem particles = ray.particle_system_parent.AddComponent<ParticleSystem>();
        ray.layer = 1 << 8;
        // With both casters on and the target straight ahead at z = 5, the flag is set and the
        // emission rate is 50.
        Player.Frame(0.02f);
        Assert.True(scene.animating_flag);
        Assert.Equal(50, particles.emissionRate);
        cast.enabled = false;
        target.transform.position = new Vector3(3, 0, 5);
        // With capcast off and the target at x = 3, the gaze misses: the flag clears and the start
        // speed drops to 0.1.
        Player.Frame(0.02f);
        Assert.False(scene.animating_flag);
        Assert.Equal(0.1f, particles.startSpeed);
        target.transform.position = new Vector3(0, 0, 5);
        camera.transform.rotation = Quaternion.Euler(-15, 0, 0);
        // Pitching the camera 15° with the target back ahead also leaves the flag clear, so the
        // gaze is expected to follow the camera's facing.
        Player.Frame(0.02f);
        Assert.False(scene.animating_flag);
        camera.transform.rotation = Quaternion.identity;
        target.transform.position = new Vector3(3, 0, 5);
        ray.enabled = false;
        cast.enabled = true;
        Player.Frame(0.02f);
        Assert.False(scene.animating_flag);
        cast.sphere2.transform.position = new Vector3(3, 0, 0);
        // capcast alone misses the off-axis target until sphere2 moves to x = 3, in line with it.
        Player.Frame(0.02f);
        Assert.True(scene.animating_flag);
    }

    [Fact]
    public void ShakeRevealsForGood()
    {
        ShakeTrigger shake = Add<ShakeTrigger>("shake");
        shake.obj_to_chg = Make("secret");
        Renderer secret = shake.obj_to_chg.AddComponent<Renderer>();
        Input.SetAcceleration(new Vector3(0, 2.4f, -1));
        // A y acceleration of 2.4 leaves the renderer hidden; a swing to -2.6 followed by rest
        // reveals it, and it stays enabled at rest.
        Player.Frame(0.02f);
        Assert.False(secret.enabled);
        Input.SetAcceleration(new Vector3(0, -2.6f, -1));
        Player.Frame(0.02f);
        Input.SetAcceleration(new Vector3(0, 0, -1));
        Player.Frame(0.02f);
        Assert.True(secret.enabled);
    }

    [Fact]
    public void TestSpheresMoveAndReturn()
    {
        Camera camera = MainCamera();
        GUITexture texture = Add<GUITexture>("texture");
        sphere_script[] spheres = new[] { sphere_script.Directions.UP, sphere_script.Directions.RIGHT }.Select(d =>
        {
            sphere_script s = Add<sphere_script>(d.ToString());
            s.transform.position = new Vector3(0, 0, 5);
            s.gameObject.AddComponent<Renderer>().sharedMaterial = new Material(d.ToString());
            s.gameObject.AddComponent<Rigidbody>();
            s.dir = d;
            s.camera = camera.gameObject;
            s.moving_texture = texture;
            return s;
        }).ToArray();
        // After 1 s UP is red, RIGHT is magenta and moving at (1, 0, 0), and the texture is at y
        // 0.75; by 1.8 s RIGHT is back within x 0 to 0.5, and by 4.1 s the texture is above y 0.9.
        Run(1);
        Assert.Equal(Color.red, spheres[0].GetComponent<Renderer>().sharedMaterial.color);
        Assert.Equal(Color.magenta, spheres[1].GetComponent<Renderer>().sharedMaterial.color);
        Assert.Equal(new Vector3(1, 0, 0), spheres[1].GetComponent<Rigidbody>().velocity);
        Assert.Equal(0.75f, texture.transform.position.y, 2);
        Run(0.8f);
        Assert.InRange(spheres[1].transform.position.x, 0, 0.5f);
        Run(2.3f);
        Assert.True(texture.transform.position.y > 0.9f);
    }

    [Fact]
    public void MenuIsDrawnAndEscapeQuits()
    {
        Buttons menu = Add<Buttons>("Menu");
        menu.x = 30;
        menu.fontSize = 40;
        Add<Exit>("ARCamera");
        Player.Frame(0.02f);
        // The box is at x 30, y 150, 220 by 130; the buttons are inset 10 at x 40, 200 by 40, at y
        // 180 and 230, so 50 apart, and all carry fontSize 40.
        Assert.Equal(new[] { "box (x:30, y:150, width:220, height:130) \"Menu\" fontSize 40",
                             "button (x:40, y:180, width:200, height:40) \"Start\" fontSize 40",
                             "button (x:40, y:230, width:200, height:40) \"Options\" fontSize 40" },
                     GUI.Drawn.Select(e => e.ToString()));
        Input.SetKeyDown("Escape");
        Player.Frame(0.02f);
        // Escape stops the player and writes "Application quit" to the console, which GameTest
        // captures as Log.
        Assert.False(Player.Running);
        Assert.Contains("Application quit", Log);
    }

    [Fact]
    public void ClipHelpers()
    {
        flower_animation flower = Add<flower_animation>("Flower");
        Clips(flower.gameObject, "Scene", 1);
        flower.to_show = new[] { Make("petal") };
        flower_animation_test testFlower = Add<flower_animation_test>("test");
        Clips(testFlower.gameObject, "Scene", 1);
        halo_pulsing halo = Add<halo_pulsing>("halo");
        Clips(halo.gameObject, "pulse", 0.5f).Play();
        Player.Frame(0.02f);
        Assert.False(flower.to_show[0].activeSelf);
        Assert.True(testFlower.GetComponent<Animation>().isPlaying);
        flower.start_animation();
        // 0.5 s after start_animation the petal shows and the 0.5 s halo clip, played before the
        // first frame, has ended; 1.1 s after, past the 1 s Scene clip, the petal is hidden again.
        Run(0.5f);
        Assert.True(flower.to_show[0].activeSelf);
        Assert.False(halo.GetComponent<Animation>().isPlaying);
        Run(0.6f);
        Assert.False(flower.to_show[0].activeSelf);
    }
}
