using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: an empty world and a captured log, with the few helpers that build objects
/// as a scene holds them and run frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Player.Reset();
        Console.SetOut(log);
    }

    public virtual void Dispose() { Console.SetOut(console); }

    protected string Log { get { return log.ToString(); } }

    protected static GameObject Make(string name, Transform parent = null, Vector3 localPosition = default(Vector3))
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = localPosition;
        return o;
    }

    protected static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    protected static Animation Clips(GameObject o, params object[] nameLength)
    {
        Animation a = o.AddComponent<Animation>();
        for (int i = 0; i < nameLength.Length; i += 2)
            a.AddClip((string)nameLength[i], Convert.ToSingle(nameLength[i + 1]), WrapMode.Once);
        return a;
    }

    /// <summary>Runs frames of 0.02 s for the given seconds.</summary>
    protected static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Player.Frame(0.02f);
    }

    /// <summary>An object by name, active or not.</summary>
    protected static GameObject Named(string name) { return Player.Objects.First(o => o.name == name); }

    /// <summary>Loads one of the start's scenes and runs its first frames.</summary>
    protected static void Load(string scene)
    {
        Scenes.Register();
        Player.LoadScene(scene);
        Run(0.1f);
    }

    protected static Camera MainCamera(string name = "ARCamera")
    {
        GameObject o = Make(name);
        o.tag = "MainCamera";
        return o.AddComponent<Camera>();
    }

    /// <summary>The six image targets ImageTargetCard_dande1..6 with their event handlers.</summary>
    protected static GameObject[] Cards()
    {
        return Enumerable.Range(1, 6).Select(n =>
        {
            GameObject card = Make("ImageTargetCard_dande" + n);
            card.AddComponent<ImageTargetBehaviour>().TrackableName = "dande" + n;
            card.AddComponent<DefaultTrackableEventHandler>().to_show = new GameObject[0];
            return card;
        }).ToArray();
    }

    protected static MainGame NewMainGame(GameObject[] cards)
    {
        MainGame game = Add<MainGame>("core");
        game.target_dande1 = cards[0]; game.target_dande2 = cards[1]; game.target_dande3 = cards[2];
        game.target_dande4 = cards[3]; game.target_dande5 = cards[4]; game.target_dande6 = cards[5];
        return game;
    }

    protected static void Track(GameObject card, bool found)
    {
        card.GetComponent<TrackableBehaviour>().SetStatus(found ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
    }
}
