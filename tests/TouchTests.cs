/*
 * Builds a small main game with an inventory, the old woman painting, a weather manager with rain,
 * and six touchable spheres. World positions are turned into screen touches, so each test runs
 * MainGame's ray-cast handling on a real hit or a miss. One test instead drives rainscript over a
 * particle emitter. xUnit builds a new instance per test, so every test starts from this setup.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TouchTests : GameTest
{
    readonly MainGame game;
    readonly Inventory inventory;
    readonly SceneBehaviour oldWoman;
    readonly GameObject rain;

    public TouchTests()
    {
        MainCamera();
        Add<TrackerInfo>("Database Manager");
        game = NewMainGame(Cards());
        game.InventoryContainer = (inventory = Add<Inventory>("InventoryContainer")).gameObject;
        game.Painting_OldWoman = (oldWoman = Add<SceneBehaviour>("Painting_OldWoman")).gameObject;
        oldWoman.materials = new[] { new Material("frame") };
        game.WeatherManager = Make("WeatherManager");
        rain = Make("rain", game.WeatherManager.transform);
        rain.AddComponent<Renderer>();
        string[] names = { "Item_Rose", "Item_Glu", "Trigger_OldLadyLight", "Trigger_RoseShelter", "Trigger_HoleStuff", "Trigger_lab_test" };
        for (int i = 0; i < names.Length; i++)
            Make(names[i], null, new Vector3(i * 0.3f - 0.75f, 0, 2)).AddComponent<SphereCollider>().radius = 0.1f;
        // One frame lets the game objects initialise before the first touch.
        Player.Frame(0.02f);
    }

    static void Touch(string name)
    {
        // The screen point of the object's centre casts a ray that hits only that sphere; one
        // frame then handles the touch.
        Input.SetTouch(Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position));
        Player.Frame(0.02f);
    }

    [Fact]
    public void TouchesFillTheInventoryAndChangeTheScene()
    {
        // The machine flag is static and carries across tests, so it is checked as a toggle of its
        // saved value.
        bool machine = MainGame.lab_test_machine_running;
        Touch("Item_Rose");
        // The rose is touched twice and stays in the scene, adding two entries, while the glue
        // item is removed on pickup.
        Touch("Item_Rose");
        Touch("Item_Glu");
        Assert.Equal(new[] { ITEMS.ITEM_ROSE, ITEMS.ITEM_ROSE, ITEMS.ITEM_GLU }, inventory.Items);
        Assert.Null(GameObject.Find("Item_Glu"));
        Touch("Trigger_OldLadyLight");
        Assert.Equal(moodState.surprised_after, oldWoman.GetCurrentMood());
        Touch("Trigger_RoseShelter");
        // The first shelter touch both deactivates the rain and disables its renderer.
        Assert.False(rain.activeSelf || rain.GetComponent<Renderer>().enabled);
        Touch("Trigger_RoseShelter");
        Touch("Trigger_HoleStuff");
        Assert.Equal(moodState.sad_after, oldWoman.GetCurrentMood());
        Touch("Trigger_lab_test");
        Assert.Equal(!machine, MainGame.lab_test_machine_running);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void TouchOnNothingLogsTheMiss()
    {
        // Screen point (5, 5) lies far from every sphere, so the ray hits nothing.
        Input.SetTouch(new Vector2(5, 5));
        Player.Frame(0.02f);
        Assert.Contains("ray cast didnt hit", Log);
        Assert.Empty(inventory.Items);
    }

    [Fact]
    public void DropsAboveBurstEnergyBurst()
    {
        GameObject explosion = Make("explosion");
        rainscript script = rain.AddComponent<rainscript>();
        script.explosionObject = explosion.transform;
        ParticleEmitter emitter = rain.AddComponent<ParticleEmitter>();
        emitter.emit = false;
        emitter.particles = new[] { new Particle { energy = 10.01f, size = 0.1f }, new Particle { energy = 10.5f, position = new Vector3(1, 2, 3) } };
        Player.Frame(0.02f);
        Particle kept = emitter.particles.Single();
        // The 10.01 particle stays with energy 9.99, which is 10.01 less the 0.02 s frame, and
        // size 0.85; the 10.5 particle is removed.
        Assert.Equal(9.99f, kept.energy, 3);
        Assert.Equal(0.85f, kept.size);
        // The explosion is placed at the removed particle's position under rain's hierarchy, and
        // the search includes inactive children.
        Transform burst = rain.transform.GetComponentsInChildren<Transform>(true).Single(t => t.name == "explosion");
        Assert.Equal(new Vector3(1, 2, 3), burst.position);
    }
}
