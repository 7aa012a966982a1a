/*
 * Checks that startup picks a story scene from the location service state, and that the program's
 * entry point runs a scripted console session until the game quits. Each candidate scene is
 * replaced by a factory that makes one "story" object, so a test can see both which scene loaded
 * and that it finished loading.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Theory]
    [InlineData("fix", 1.2861f, 103.859f, 10f, "dandelion_scene")]
    [InlineData("fix", 48.85f, 2.35f, 10f, "dandelion_scene_rev227")]
    [InlineData("fix", 1.29686f, 103.859f, 300f, "dandelion_scene")]
    [InlineData("fix", 1.29686f, 103.859f, 100f, "dandelion_scene_rev227")]
    [InlineData("off", 0f, 0f, 0f, "dandelion_scene")]
    [InlineData("fail", 0f, 0f, 0f, "dandelion_scene")]
    [InlineData("none", 0f, 0f, 0f, "dandelion_scene")]
    public void StoryIsChosenByLocation(string gps, float lat, float lon, float accuracy, string scene)
    {
        foreach (string name in new[] { "dandelion_scene", "dandelion_scene_rev227" })
            Player.Scenes[name] = () => Make("story");
        Add<GUIText>("GUITextX");
        GUIText loading = Add<GUIText>("LoadingText");
        LocationInfo location = Add<LocationInfo>("LocationInfo");
        location.TimeoutInSeconds = 2;
        Add<SceneChooser>("SceneChooser").LocationInfo = location;
        if (gps == "fix") Input.location.SetFix(lat, lon, accuracy);
        if (gps == "off") Input.location.SetDisabledByUser();
        if (gps == "fail") Input.location.SetFailed();

        Run(0.5f);
        // At 0.5 s the loading text has no dots yet; by 1.56 s (3.6 s for "none") it shows seven,
        // and the chosen scene is already the loaded level.
        Assert.Equal("Loading\n", loading.text);
        Run(gps == "none" ? 3.1f : 1.06f);
        Assert.Equal("Loading\n.......", loading.text);
        Assert.Equal(scene, Application.loadedLevelName);
        // The story object only appears after a further 0.04 s, and it must be the sole object
        // left in the player.
        Run(0.04f);
        Assert.Equal(new[] { "story" }, Player.Objects.Select(o => o.name));
    }

    [Fact]
    public void StartEndsWhenTheGameQuits()
    {
        TextReader input = Console.In;
        // Scripted commands replace standard input for the entry point; the finally block restores
        // the original reader for later tests.
        Console.SetIn(new StringReader("wait 0.1\nkey Escape\nwait 0.1\nshow core\n"));
        try { typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "dandelion_scene" } }); }
        finally { Console.SetIn(input); }
        // Carriage returns are stripped so the ending matches on either line-ending style.
        Assert.EndsWith("Application quit\n", Log.Replace("\r", ""));
    }
}
