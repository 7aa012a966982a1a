/*
 * Drives the two story scenes by marking image-target cards tracked or lost and advancing game
 * time, then checks animations, guide arrows and objects at set moments. The new scene expects
 * cards in the order 2, 3, 4, 5, 6 and finally 1, with arrow_control.curr_index counting progress.
 * A card shown out of turn plays nothing. The old scene steps a card's frame materials and flies a
 * butterfly across the camera view. The last test uses a bare card to check TrackerInfo events and
 * the showing and hiding done by DefaultTrackableEventHandler.
 */
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// Card n is the object for trackable "dande" + n, the names the last test sees announced.
    /// </summary>
    static GameObject Card(int n) { return Named("ImageTargetCard_dande" + n); }
    /// <summary>
    /// The enabled flag of a painting's "Take 001" state is what these tests read as "playing".
    /// </summary>
    static AnimationState Take(int painting) { return Named("painting_" + painting + "_animation").GetComponent<Animation>()["Take 001"]; }

    [Fact]
    public void NewStoryPlaysCardsInVisitOrder()
    {
        Load("dandelion_scene");
        arrow_control arrows = Named("core").GetComponent<arrow_control>();
        Track(Card(2), true);
        // Painting 1 starts between 1.4 s and 1.6 s after card 2 is tracked, and the arrow index
        // moves from 0 to 1.
        Run(1.4f);
        Assert.False(Take(1).enabled);
        Run(0.2f);
        Assert.True(Take(1).enabled);
        Assert.Equal(1, arrows.curr_index);
        // arrow3 heads for the "end2" child of card 4, so its distance must shrink over the next
        // 0.5 s.
        GameObject arrow3 = Named("arrow3"), end = Card(4).transform.Find("end2").gameObject;
        float before = Vector3.Distance(arrow3.transform.position, end.transform.position);
        Run(0.5f);
        Assert.True(Vector3.Distance(arrow3.transform.position, end.transform.position) < before);
        Run(2.5f);
        Assert.False(Named("Capsule001").activeSelf);

        Track(Card(3), true);
        // Unlike card 2, card 3 starts its painting at once, with no delay.
        Assert.True(Take(2).enabled);
        Track(Card(4), true);
        Run(8.1f);
        Assert.False(Named("polySurface9").activeSelf);
        Run(5);
        Assert.True(Named("ant1").activeSelf);
        Track(Card(5), true);
        Run(7.1f);
        Assert.True(Named("leaf2").activeSelf);
        Track(Card(6), true);
        Run(3);
        Assert.True(Named("sparkles").GetComponent<ParticleSystem>().enableEmission);
        Run(9.1f);
        Assert.False(Named("sparkles").GetComponent<ParticleSystem>().enableEmission);
        Assert.True(Named("petals").activeSelf);
        // Five cards in order leave the index at 5.
        Assert.Equal(5, arrows.curr_index);

        Track(Card(1), true);
        Run(4.7f);
        Assert.True(Named("dande1_surface").GetComponent<animate_frames>().animating_flag);
        Run(2.5f);
        // Once card 1 ends the story, the old arrow_control reads false through Unity's object
        // bool conversion, and the one now on "core" starts again at 0.
        Assert.False(arrows);
        Assert.Equal(0, Named("core").GetComponent<arrow_control>().curr_index);
    }

    [Fact]
    public void CardOutOfOrderPlaysNothing()
    {
        Load("dandelion_scene");
        Track(Card(4), true);
        Track(Card(3), true);
        Run(0.5f);
        // Card 4 first and then card 3, with card 2 never shown, starts neither painting and
        // leaves the index at 0.
        Assert.False(Take(3).enabled || Take(2).enabled);
        Assert.False(Named("sleeping").activeSelf);
        arrow_control arrows = Named("core").GetComponent<arrow_control>();
        Assert.Equal(0, arrows.curr_index);
        // Index 1 leaves arrow2 hidden, while index 6 turns its renderer on.
        arrows.activate_arrow_index(1);
        Run(0.1f);
        Assert.False(Named("arrow2").GetComponent<Renderer>().enabled);
        arrows.activate_arrow_index(6);
        Run(0.1f);
        Assert.True(Named("arrow2").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void OldStoryStepsFramesAndFliesTheButterfly()
    {
        Load("dandelion_scene_rev227");
        butterfly_fly_across butterfly = Named("butterfly").GetComponent<butterfly_fly_across>();
        Renderer front = Card(5).transform.Find("Panel_Front").GetComponent<Renderer>();
        SceneBehaviour scene = Card(5).GetComponent<SceneBehaviour>();
        Track(Card(5), true);
        // Tracking card 5 sets animating_flag at once; by 2.1 s the front panel shows frame 2, and
        // by 5.1 s the animation is done and the butterfly flies rightward.
        Assert.True(scene.animating_flag);
        Run(2.1f);
        Assert.Equal("card5_frame2", front.sharedMaterial.name);
        Run(3);
        Assert.True(butterfly.flying);
        Assert.False(scene.animating_flag);
        float x = butterfly.transform.localPosition.x;
        Run(1);
        Assert.True(butterfly.transform.localPosition.x > x);

        Track(Card(5), false);
        // Losing the card stops the flight and parks the butterfly at viewport x BeyondLeft (three
        // decimals); 1.1 s later the panel is back at frame 0.
        Assert.False(butterfly.flying);
        Assert.Equal(butterfly_fly_across.BeyondLeft, Camera.main.WorldToViewportPoint(butterfly.transform.position).x, 3);
        Run(1.1f);
        Assert.Equal("card5_frame0", front.sharedMaterial.name);

        Track(Card(3), true);
        Assert.True(butterfly.flying);
        // Card 3 starts a flight whose xmax maps to viewport x OffCentre.
        Assert.Equal(butterfly_fly_across.OffCentre, ViewportX(butterfly, butterfly.xmax), 3);

        // forward_flag is static, so the finally block restores true for the other tests.
        MainGame.forward_flag = false;
        try
        {
            Track(Card(6), true);
            Run(1.1f);
            Assert.DoesNotContain("Exception", Log);
        }
        finally { MainGame.forward_flag = true; }
    }

    /// <summary>
    /// The butterfly's parent is used as the camera frame: localX at depth 0.15 in that frame is
    /// turned into a world point and then into a viewport x, so passing xmax gives the value
    /// compared with OffCentre.
    /// </summary>
    static float ViewportX(butterfly_fly_across butterfly, float localX)
    {
        Transform cam = butterfly.transform.parent;
        return Camera.main.WorldToViewportPoint(cam.position + cam.rotation * new Vector3(localX, 0, 0.15f)).x;
    }

    [Fact]
    public void CardContentShownWhileTrackedAndPoseReported()
    {
        TrackerInfo tracker = Add<TrackerInfo>("Database Manager");
        tracker.UpdatePeriod = 0.5f;
        var announced = new System.Collections.Generic.List<string>();
        var found = new System.Collections.Generic.List<TrackingEventArgs>();
        string lost = null;
        tracker.AddTrackableName += (s, e) => announced.Add(e.TrackableName);
        tracker.TrackableFound += (s, e) => found.Add(e);
        tracker.TrackableLost += (s, e) => lost = e.TrackableName;
        GameObject card = Cards()[0];
        card.transform.position = new Vector3(1, 2, 3);
        Renderer picture = Make("picture", card.transform).AddComponent<Renderer>();
        Collider touch = picture.gameObject.AddComponent<SphereCollider>();
        GameObject extra = Make("extra");
        card.GetComponent<DefaultTrackableEventHandler>().to_show = new[] { extra };
        Run(0.1f);
        // All six trackable names dande1 to dande6 are announced within the first 0.1 s.
        Assert.Equal(Enumerable.Range(1, 6).Select(n => "dande" + n), announced);
        // Child renderers, colliders and to_show objects stay hidden until the card is tracked.
        Assert.False(picture.enabled || touch.enabled || extra.activeSelf);

        Track(card, true);
        // Extended tracking still counts as found, so the content stays visible.
        card.GetComponent<TrackableBehaviour>().SetStatus(TrackableBehaviour.Status.EXTENDED_TRACKED);
        Assert.True(picture.enabled && touch.enabled && extra.activeSelf);
        Run(1.1f);
        Assert.Equal(3, found.Count);
        Assert.Equal("dande1", found[0].TrackableName);
        Assert.Equal(new Vector3(1, 2, 3), found[0].Position.Value);

        Track(card, false);
        Assert.False(picture.enabled || touch.enabled || extra.activeSelf);
        // Losing the card hides everything again, and no further found events arrive over the next
        // second.
        Assert.Equal("dande1", lost);
        Run(1);
        Assert.Equal(3, found.Count);
    }
}
