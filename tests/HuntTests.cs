/*
 * Plays the Level1 hunting scene with a chosen CurrentLevel and checks animals walking their
 * paths, the draw-and-release shot, damage by hit zone, death and its bulleye count, the health
 * bar turning toward the player, a spinning prop, timed cleanup and UI panel switching. Hunt
 * resets prefs before opening the scene, Zone picks a named hit sphere on the Deer, and Shoot aims
 * the camera and fires at once. Timing is checked by advancing simulated time with Scenes.Run and
 * stopping just before and just after each expected moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HuntTests
{
    /// <summary>The level scene, entered as level number level of the grid.</summary>
    static void Hunt(int level = 1)
    {
        Play.Fresh();
        PlayerPrefs.SetInt("CurrentLevel", level);
        Play.Open("Level1");
    }

    static GameObject Deer => GameObject.Find("Deer");

    /// <summary>
    /// First throws if the Deer has no sphere collider with that name, so a renamed zone fails here
    /// and not in the assertions.
    /// </summary>
    static Transform Zone(string name) => Deer.GetComponent<animal>().GetComponentsInChildren<SphereCollider>().First(c => c.name == name).transform;

    /// <summary>Aims the main camera at the point and looses the arrow.</summary>
    static void Shoot(Vector3 at)
    {
        Transform aim = GameObject.Find("Main Camera").transform;
        // The shot follows the camera's facing, so pointing the camera at a point is enough to hit
        // whatever lies on that line.
        aim.rotation = Quaternion.LookRotation(at - aim.position);
        Play.Find<gamecontroller>().release();
    }

    [Fact]
    public void WalkerFollowsPathOnceGameHasStarted()
    {
        Hunt();
        GameObject boar = GameObject.Find("Boar");
        // At 0.05 seconds the game has not started yet, so the boar is still at its start point;
        // after three more seconds it walks toward point 1 at walking speed, State 1 with
        // Run_State 0.
        Scenes.Run(0.05f);
        Assert.Equal(new Vector3(-5, 0, 20), boar.transform.position);
        Scenes.Run(3f);
        Assert.Equal(-2.1f, boar.transform.position.x, 1);
        Assert.Equal(1, boar.GetComponent<PathFollow>().currentPoint);
        Assert.Equal(1, boar.GetComponent<Animator>().GetInteger("State"));
        Assert.Equal(0, boar.GetComponent<Animator>().GetInteger("Run_State"));
    }

    [Fact]
    public void PathWrapsForwardAndBackwardRunsAboveSpeedOneAndStopsAtTheLastPointWithoutRepeat()
    {
        Hunt();
        Scenes.Run(0.2f);
        PathFollow walk = Play.Find<PathFollow>();
        // A speed above 1 is expected to switch the animator to running, Run_State 1.
        walk.speed = 2;
        // Reaching point 3, the last of the four points, wraps to point 0 while repeat is on;
        // walking backward from point 0 wraps to 3.
        walk.currentPoint = 3;
        walk.transform.position = walk.path.GetChild(3).position;
        Engine.Frame(Scenes.Step);
        Assert.Equal(0, walk.currentPoint);
        Assert.Equal(1, walk.GetComponent<Animator>().GetInteger("Run_State"));
        walk.PlayerDirection = PathFollow.direction.Backward;
        walk.transform.position = walk.path.GetChild(0).position;
        Engine.Frame(Scenes.Step);
        Assert.Equal(3, walk.currentPoint);
        // With repeat off, reaching a middle point still moves on, but reaching the last point
        // clears path to null and puts the animator back to State 0.
        walk.repeat = false;
        walk.PlayerDirection = PathFollow.direction.Forward;
        walk.currentPoint = 1;
        walk.transform.position = walk.path.GetChild(1).position;
        Engine.Frame(Scenes.Step);
        Assert.Equal(2, walk.currentPoint);
        walk.currentPoint = 3;
        walk.transform.position = walk.path.GetChild(3).position;
        Engine.Frame(Scenes.Step);
        Assert.Null(walk.path);
        Assert.Equal(0, walk.GetComponent<Animator>().GetInteger("State"));
    }

    [Fact]
    public void DrawFiresOneShotThatWoundsAndAnimalFleesToItsTarget()
    {
        Hunt();
        Slider bar = Deer.GetComponent<HealthScript>().die;
        // After the draw and half a second the trigger stands at 5 and the health bar is still
        // hidden; the arrow lands within the next half second, leaving 40 health, showing the bar
        // and playing the hurt clip.
        Scenes.Draw();
        Scenes.Run(0.5f);
        Assert.Equal(5f, Play.Find<UIHandler>().fireTrigger.value, 0);
        Assert.False(bar.gameObject.activeSelf);
        Scenes.Run(0.5f);
        Assert.True(bar.gameObject.activeSelf);
        Assert.Equal(40f, bar.value);
        Assert.Equal("hurt", Deer.GetComponent<AudioSource>().clip.name);
        Assert.True(Deer.GetComponent<AudioSource>().isPlaying);
        // Five seconds later the wounded deer has reached its DeerFlee point to within one unit,
        // and RanAway is still false.
        Scenes.Run(5f);
        Vector3 flee = GameObject.Find("DeerFlee").transform.position;
        Assert.InRange(Vector3.Distance(Deer.transform.position, flee), 0f, 1f);
        Assert.False(Deer.GetComponent<Ranaway>().RanAway);
    }

    [Fact]
    public void ZoneNamePicksDamageAndMissChangesNothing()
    {
        Hunt();
        Slider bar = Deer.GetComponent<HealthScript>().die;
        // A shot high above the deer misses, so health stays at 100; then outer takes 30 (100 to
        // 70), inner takes 60 (70 to 10) and the head shot kills.
        Shoot(new Vector3(0, 20, 10));
        Assert.Equal(100f, bar.value);
        Assert.False(Deer.GetComponent<Ranaway>().RanAway);
        Shoot(Zone("outer").position);
        Assert.Equal(70f, bar.value);
        Shoot(Zone("inner").position);
        Assert.Equal(10f, bar.value);
        Assert.False(Deer.GetComponent<HealthScript>().Dead);
        Shoot(Zone("head").position);
        Assert.True(Deer.GetComponent<HealthScript>().Dead);
    }

    [Fact]
    public void LethalHitKillsCountsOnceAndBodyGoesAfterTenSeconds()
    {
        Hunt();
        // A kill adds one to Bulleye, turns off every collider under the deer, sets the Death
        // trigger, plays the death clip and clears the animal's flag a.
        Shoot(Zone("head").position);
        Assert.Equal(1, PlayerPrefs.GetInt("Bulleye"));
        Assert.All(Deer.GetComponent<HealthScript>().GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));
        Assert.Contains("Death", Deer.GetComponent<Animator>().triggers);
        Assert.Equal("death", Deer.GetComponent<AudioSource>().clip.name);
        Assert.False(Deer.GetComponent<animal>().a);
        // Calling Death again on a dead animal must not count it a second time.
        Deer.GetComponent<HealthScript>().Death();
        Assert.Equal(1, PlayerPrefs.GetInt("Bulleye"));
        HealthScript boar = GameObject.Find("Boar").GetComponent<HealthScript>();
        // Death on a path walker also turns off its PathFollow so the body stops moving.
        boar.Death();
        Assert.False(boar.GetComponent<PathFollow>().enabled);
        // The body is removed between 9.9 and 10.1 seconds after death.
        Scenes.Run(9.9f);
        Assert.NotNull(Deer);
        Scenes.Run(0.2f);
        Assert.Null(Deer);
    }

    [Fact]
    public void BulleyeCountsOnlyTheNamedTarget()
    {
        // On level 2 the boar's death leaves Bulleye at 0 while the deer's death adds one.
        Hunt(2);
        GameObject.Find("Boar").GetComponent<HealthScript>().Death();
        Assert.Equal(0, PlayerPrefs.GetInt("Bulleye"));
        Deer.GetComponent<HealthScript>().Death();
        Assert.Equal(1, PlayerPrefs.GetInt("Bulleye"));
    }

    [Fact]
    public void BarFacesPlayerPropSpinsAndCleanRemovesItsObject()
    {
        Hunt();
        Transform face = GameObject.Find("EnemySliderFacePos").transform;
        Transform bar = GameObject.Find("DeerBar").transform;
        // After Start the deer's health bar points toward EnemySliderFacePos.
        Assert.Equal(Quaternion.LookRotation(face.position - bar.position) * Vector3.forward, bar.forward);
        Transform prop = GameObject.Find("Windmill").transform;
        Quaternion before = prop.rotation;
        // Each frame turns the prop one degree about its own Y axis, whatever the length of
        // Scenes.Step.
        Engine.Frame(Scenes.Step);
        Assert.Equal(before * Quaternion.Euler(0, 1, 0) * Vector3.forward, prop.forward);
        // clean(2) removes the ArrowCamera object between 1.9 and 2.1 seconds later.
        Play.Find<camera>().clean(2);
        Scenes.Run(1.9f);
        Assert.NotNull(GameObject.Find("ArrowCamera"));
        Scenes.Run(0.2f);
        Assert.Null(GameObject.Find("ArrowCamera"));
    }

    [Fact]
    public void PanelShowsOnlyListedPanelsAndControlsFollowSwitch()
    {
        Hunt();
        UIHandler ui = Play.Find<UIHandler>();
        // panel turns on only the listed indices of UI and turns off the rest, here 0 and 2 of the
        // three panels.
        ui.panel(new[] { 0, 2 });
        Assert.Equal(new[] { true, false, true }, System.Array.ConvertAll(ui.UI, p => p.activeSelf));
        // gameControll 0 hides every vehicle control and 1 shows them all.
        ui.gameControll(0);
        Assert.All(ui.vehicleControll, c => Assert.False(c.activeSelf));
        ui.gameControll(1);
        Assert.All(ui.vehicleControll, c => Assert.True(c.activeSelf));
    }
}
