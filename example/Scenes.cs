// The start's scenes: the objects of each scene, named as the scripts find them, with their
// inspector fields set and blank placeholder materials where art would be.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vuforia;

/// <summary>
/// Scene builders: Player.Scenes maps each scene name to one of these methods, and each call
/// creates that scene's objects anew.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Both dandelion names build the same layout; the rev227 one sets IsOldButterflyVersion on
        // its scripts.
        Player.Scenes["start"] = Start;
        Player.Scenes["dandelion_scene"] = () => Dandelion(false);
        Player.Scenes["dandelion_scene_rev227"] = () => Dandelion(true);
        Player.Scenes["keys"] = Keys;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        // The parent is set before localPosition, so x, y and z are relative to the parent, or
        // world coordinates when it is null; deactivation comes last, after placement.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    static T Add<T>(GameObject o) where T : Component, new() { return o.AddComponent<T>(); }

    static Material[] Frames(string name, int count)
    {
        // Frames("card1", 6) gives the materials card1_frame0 through card1_frame5.
        return Enumerable.Range(0, count).Select(i => new Material(name + "_frame" + i)).ToArray();
    }

    static GameObject Shown(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject o = Obj(name, parent, x, y, z, active);
        // Each shown object gets a Renderer whose material is named after the object.
        Add<Renderer>(o).sharedMaterial = new Material(name);
        return o;
    }

    static Animation Clip(GameObject o, string name, float length, WrapMode mode = WrapMode.Once)
    {
        // All of an object's clips share one Animation, so the first clip added is the one that
        // the parameterless Play() starts.
        Animation a = o.GetComponent<Animation>() ?? Add<Animation>(o);
        a.AddClip(name, length, mode);
        return a;
    }

    static Camera MainCamera(string name)
    {
        GameObject o = Obj(name);
        // In Unity, Camera.main looks up this tag; the touch command projects object positions
        // through Camera.main.
        o.tag = "MainCamera";
        return Add<Camera>(o);
    }

    static void Start()
    {
        MainCamera("Main Camera");
        LocationInfo location = Add<LocationInfo>(Obj("LocationInfo"));
        Add<SceneChooser>(Obj("SceneChooser")).LocationInfo = location;
        Add<GUIText>(Obj("GUITextX"));
        Add<GUIText>(Obj("LoadingText"));
        Add<Buttons>(Obj("Menu"));
    }

    static void Dandelion(bool old)
    {
        Camera camera = MainCamera("ARCamera");
        GameObject cam = camera.gameObject;
        Add<Autofocus>(cam);
        // The cloud hangs from the camera, 0.3 up and 1 ahead, so it moves with it.
        Add<ScreenAutoRotate>(cam).cloud = Shown("cloud", cam.transform, 0, 0.3f, 1);
        Add<Exit>(cam);
        GameObject butterfly = Shown("butterfly", cam.transform, -0.2f, 0, 0.15f);
        Add<butterfly_fly_across>(butterfly);
        Clip(butterfly, "Take 001", 1, WrapMode.Loop);

        // Cards in visit order stand in a row one metre in front of the camera.
        GameObject[] cards = new GameObject[7];
        for (int n = 1; n <= 6; n++)
        {
            // x = (n - 3.5) * 0.3 centres the row: card 1 sits at -0.75 and card 6 at 0.75.
            // cards[0] stays null so that cards[n] is card n.
            GameObject card = Obj("ImageTargetCard_dande" + n, null, (n - 3.5f) * 0.3f, -0.3f, 1);
            Add<ImageTargetBehaviour>(card).TrackableName = "dande" + n;
            Add<DefaultTrackableEventHandler>(card).to_show = new[] { Shown("frame_" + n, card.transform, active: false) };
            SceneBehaviour scene = Add<SceneBehaviour>(card);
            scene.IsOldButterflyVersion = old;
            scene.materials = Frames("card" + n, 6);
            scene.Panel_Front = Shown("Panel_Front", card.transform);
            scene.Panel_Back = Shown("Panel_Back", card.transform);
            scene.butterfly = butterfly;
            // The bound e < (n + 4) % 6 + 1 gives (n + 4) % 6 markers: card 1 gets 5, card 2 none,
            // and cards 3 to 6 get 1, 2, 3 and 4, stacked upwards from 0.05 in steps of 0.05.
            for (int e = 1; e <= 5 && e < (n + 4) % 6 + 1; e++) Obj("end" + e, card.transform, 0, 0.05f * e, 0);
            cards[n] = card;
        }

        // Painting n hangs on card n + 1 for n up to 5, and painting 6 hangs on card 1; the last
        // argument is its clip length in seconds.
        GameObject p1 = Painting(cards[2], 1, 10);
        Shown("Capsule001", p1.transform);
        Add<dande1_animation>(p1).to_show = new[] { Shown("story1", p1.transform) };

        GameObject p2 = Painting(cards[3], 2, 8);
        Add<dande2_animation>(p2).to_show = new[] { Shown("story2", p2.transform) };

        GameObject p3 = Painting(cards[4], 3, 16);
        dande3_animation2 d3 = Add<dande3_animation2>(p3);
        GameObject sleeping = Obj("sleeping", p3.transform);
        // polySurface9 sits under sleeping/Capsule002, so the host can reach it as
        // "Capsule002/polySurface9".
        Shown("polySurface9", Obj("Capsule002", sleeping.transform).transform);
        d3.to_show = new[] { sleeping };
        // Four inactive ants are placed 0.02 apart along x, from 0.02 to 0.08.
        GameObject[] ants = Enumerable.Range(1, 4).Select(i => Shown("ant" + i, p3.transform, 0.02f * i, 0, 0, false)).ToArray();
        d3.ant1 = ants[0]; d3.ant2 = ants[1]; d3.ant3 = ants[2]; d3.ant4 = ants[3];

        GameObject p4 = Painting(cards[5], 4, 10);
        dande4_animation d4 = Add<dande4_animation>(p4);
        d4.to_show = new[] { Shown("story4", p4.transform) };
        d4.leaf1 = Shown("leaf1", p4.transform);
        d4.leaf2 = Shown("leaf2", p4.transform);

        GameObject p5 = Painting(cards[6], 5, 20);
        dande5_animation d5 = Add<dande5_animation>(p5);
        d5.to_show = new[] { Shown("story5", p5.transform) };
        d5.sparkles = Obj("sparkles", p5.transform);
        // The sparkles' particle system starts with emission off.
        Add<ParticleSystem>(d5.sparkles).enableEmission = false;
        // The flower is a child of card 6 itself, beside painting 5, and has a 3 s "Scene" clip
        // that plays once.
        GameObject flower = Obj("Flower", cards[6].transform);
        Clip(flower, "Scene", 3);
        Add<flower_animation>(flower).to_show = new[] { Shown("petals", flower.transform) };

        GameObject p6 = Painting(cards[1], 6, 12);
        dande6_animation d6 = Add<dande6_animation>(p6);
        d6.to_show = new[] { Shown("story6", p6.transform) };
        d6.butterfly = Shown("butterfly6", p6.transform, active: false);
        d6.dande1_surface = Shown("dande1_surface", p6.transform);
        animate_frames frames = Add<animate_frames>(d6.dande1_surface);
        // This gives five surface frames, surface_frame0 to surface_frame4.
        frames.materials = Frames("surface", 5);
        frames.IsOldButterflyVersion = old;

        GameObject inventory = Obj("InventoryContainer");
        Add<Inventory>(inventory);
        // The old woman's painting is not a card: it stands free at (0, 0.5, 2) and has four
        // frames.
        GameObject oldWoman = Obj("Painting_OldWoman", null, 0, 0.5f, 2);
        SceneBehaviour womanScene = Add<SceneBehaviour>(oldWoman);
        womanScene.IsOldButterflyVersion = old;
        womanScene.materials = Frames("old_woman", 4);
        womanScene.Panel_Front = Shown("Panel_Front", oldWoman.transform);
        womanScene.Panel_Back = Shown("Panel_Back", oldWoman.transform);

        GameObject weather = Obj("WeatherManager", null, 0, 1, 3);
        GameObject rain = Shown("rain", weather.transform);
        ParticleEmitter emitter = Add<ParticleEmitter>(rain);
        // Rain particles live 5 to 15 s, with 20 emitted per second, falling at 2 units per second
        // in world space.
        emitter.minEnergy = 5; emitter.maxEnergy = 15; emitter.minEmission = emitter.maxEmission = 20;
        emitter.worldVelocity = new Vector3(0, -2, 0);
        rainscript rainScript = Add<rainscript>(rain);
        // The explosion is placed at the weather manager's origin.
        rainScript.explosionObject = Shown("explosion", weather.transform, 0, 0, 0).transform;

        GameObject core = Obj("core");
        MainGame game = Add<MainGame>(core);
        game.IsOldButterflyVersion = old;
        game.butterfly = butterfly;
        game.target_dande1 = cards[1]; game.target_dande2 = cards[2]; game.target_dande3 = cards[3];
        game.target_dande4 = cards[4]; game.target_dande5 = cards[5]; game.target_dande6 = cards[6];
        game.InventoryContainer = inventory;
        game.Painting_OldWoman = oldWoman;
        game.WeatherManager = weather;
        arrow_control arrows = Add<arrow_control>(core);
        GameObject arrowStart = Obj("arrow_start", core.transform, 0, -0.3f, 1);
        // Arrow i runs from arrow_start to card i % 6 + 1: arrow 1 goes to card 2, on through
        // arrow 5 to card 6, and arrow 6 goes to card 1, the same order as the paintings.
        arrows.arrows = Enumerable.Range(1, 6).Select(i =>
        {
            GameObject arrow = Shown("arrow" + i, core.transform, 0, -0.3f, 1);
            arrow_animate a = Add<arrow_animate>(arrow);
            a.start_pos = arrowStart;
            a.end_pos = cards[i % 6 + 1];
            return arrow;
        }).ToArray();

        GameObject db = Obj("Database Manager");
        // Recorder and its three info components all share the Database Manager object.
        Recorder recorder = Add<Recorder>(db);
        recorder.TrackerInfo = Add<TrackerInfo>(db);
        recorder.SensorInfo = Add<SensorInfo>(db);
        recorder.LocationInfo = Add<LocationInfo>(db);

        // Touchable things, each a small sphere two metres in front of the camera.
        string[] touchables = { "Item_Rose", "Item_Bread", "Item_Cockie", "Item_Glu", "Item_Spray", "Item_Water",
                                "Trigger_OldLadyLight", "Trigger_RoseShelter", "Trigger_HoleStuff", "Trigger_lab_test" };
        // Columns at i % 5 - 2, spaced 0.3, give x from -0.6 to 0.6. Item_Rose to Item_Spray form
        // the upper row at y 0.4, and Item_Water and the four triggers form the lower row at y
        // 0.2, each with a 0.1 radius collider.
        for (int i = 0; i < touchables.Length; i++)
            Add<SphereCollider>(Shown(touchables[i], null, (i % 5 - 2) * 0.3f, i < 5 ? 0.4f : 0.2f, 2)).radius = 0.1f;
    }

    /// <summary>A card's painting_N_animation child with its "Take 001" clip.</summary>
    static GameObject Painting(GameObject card, int n, float length)
    {
        GameObject painting = Obj("painting_" + n + "_animation", card.transform);
        Clip(painting, "Take 001", length);
        return painting;
    }

    static GameObject Caterpillar(string name, Transform parent, float x, float turn, params string[] clips)
    {
        GameObject cata = Shown(name, parent, x, 0, 0);
        // The turn is in degrees about y; a turn of -90 points the local forward (0, 0, 1) along
        // -x.
        cata.transform.localRotation = Quaternion.Euler(0, turn, 0);
        // Every clip lasts 2 s, and only Walking loops; the first clip listed is the one Play()
        // starts.
        foreach (string clip in clips) Clip(cata, clip, 2, clip == "Walking" ? WrapMode.Loop : WrapMode.Once);
        return cata;
    }

    static void Keys()
    {
        // The camera stands 5 back from the origin, where the six Dande containers are all
        // created.
        MainCamera("Main Camera").transform.position = new Vector3(0, 0, -5);
        Main main = Add<Main>(Obj("Main"));
        GameObject[] scenes = Enumerable.Range(1, 6).Select(n => Obj("Dande" + n)).ToArray();
        main.Dande1 = scenes[0]; main.Dande2 = scenes[1]; main.Dande3 = scenes[2];
        main.Dande4 = scenes[3]; main.Dande5 = scenes[4]; main.Dande6 = scenes[5];

        Add<Catapillar2Ani>(Caterpillar("Catapillar", scenes[0].transform, -5, -90, "Walking", "Look_Up"));

        Dande2 d2 = Add<Dande2>(scenes[1]);
        d2.Cata1 = Caterpillar("Cata1", scenes[1].transform, 0.3f, -90, "Walking", "Look_Up");
        d2.Cata2 = Caterpillar("Cata2", scenes[1].transform, 0, 0, "Walking");

        Dande3 d3 = Add<Dande3>(scenes[2]);
        // Dande3 and Dande3_old get identical layouts from CocoonScene, on the Dande3 and Dande4
        // objects, each with an empty AntArray.
        CocoonScene(scenes[2].transform, out d3.Cata1, out d3.Cata2, out d3.Cocoon, out d3.Ant1, out d3.Ant2);
        d3.AntArray = new List<GameObject>();
        Dande3_old d3old = Add<Dande3_old>(scenes[3]);
        CocoonScene(scenes[3].transform, out d3old.Cata1, out d3old.Cata2, out d3old.Cocoon, out d3old.Ant1, out d3old.Ant2);
        d3old.AntArray = new List<GameObject>();

        // Sleeping is listed first, so it is this Animation's first clip.
        GameObject sleeper = Caterpillar("Sleeper", scenes[4].transform, 0, 0, "Sleeping", "Wake_up", "Walking");
        Add<PlayAnimation>(sleeper);

        // dande3_animation goes on the Dande6 object; its cocoon and cocoon_forming_spot share one
        // position.
        dande3_animation walk = Add<dande3_animation>(scenes[5]);
        walk.cata = Caterpillar("cata", scenes[5].transform, 0, 0, "Walking");
        walk.cocoon = Shown("cocoon", scenes[5].transform, 0.3f, 0, -0.3f);
        walk.cocoon_forming_spot = Obj("cocoon_forming_spot", scenes[5].transform, 0.3f, 0, -0.3f);
        walk.ants = new[] { Shown("ant1", scenes[5].transform, 0, 0, -0.3f), Shown("ant2", scenes[5].transform, 0, 0, -0.25f) };
    }

    /// <summary>
    /// The out parameters let one builder fill the fields of both Dande3 and Dande3_old, which are
    /// separate types.
    /// </summary>
    static void CocoonScene(Transform parent, out GameObject cata1, out GameObject cata2, out GameObject cocoon, out GameObject ant1, out GameObject ant2)
    {
        cata1 = Caterpillar("Cata1", parent, 0, 0, "Walking");
        cata2 = Caterpillar("Cata2", parent, 0.2f, 0, "Walking");
        cocoon = Shown("Cocoon", parent, 0, 0.3f, 0);
        ant1 = Shown("Ant1", parent, -0.3f, 0.3f, -0.2f);
        ant2 = Shown("Ant2", parent, -0.3f, 0.3f, -0.25f);
    }
}
