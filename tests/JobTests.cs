/*
 * Drives the game's scripts frame by frame on the stub engine and checks what they show, load and
 * count. xUnit runs the constructor before each test: it replays Engine.Play on "test", a level
 * with no builder, so the level loads empty, and it resets GlobalState and the shared clock hour.
 * Each test then builds objects with Add and steps frames with Run or Click, pressing inputs only
 * in the first frame. Engine, GlobalState and ClockScript._t are static and shared, which is why
 * parallel runs are turned off. A load removes every object that was not kept.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {

	const float dt = 1 / 60f;

	public JobTests() {
		// Only ClockScene is registered, so ClockScene.LoadLevel has an intermediate scene with a
		// working clock.
		Engine.Play("test", ("ClockScene", () => Add<ClockScene>().cs = Clock()));
		GlobalState.Reset();
		ClockScript._t = 0;
	}

	static T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();

	static GameObject Hidden() {
		var o = new GameObject();
		o.SetActive(false);
		return o;
	}

	static ClockScript Clock() {
		var c = Add<ClockScript>();
		c.hourhand = new GameObject();
		c.minutehand = new GameObject();
		return c;
	}

	// Frames for that many seconds, the inputs pressed in the first.
	static void Run(float seconds, params string[] inputs) {
		Engine.Step(dt, inputs);
		// The frame count is round(seconds / dt) and never below one: Run(0.5f) gives 30 frames
		// and Run(dt) gives one.
		for (int i = 1; i < System.Math.Round(seconds / dt); i++) Engine.Step(dt);
	}

	/// <summary>
	/// Idles 12 frames, then presses Mouse0 for one frame; a load that the click asks for happens
	/// at the end of that Step, so Level already names it.
	/// </summary>
	static string Click() {
		Run(0.2f);
		Run(dt, "Mouse0");
		return Level;
	}

	static string Level => Application.loadedLevelName;

	[Fact]
	public void TitleClearsWarpZonesAndJumpStartsScene1() {
		GlobalState.triggered = 2;
		GlobalState.triggeredPart[1] = 1;
		Add<TitleScript>();
		Run(1);
		Assert.Equal((0, 0, "test"), (GlobalState.triggered, GlobalState.triggeredPart.Sum(), Level));
		Run(dt, "Jump");
		Assert.Equal("Scene1", Level);
	}

	[Fact]
	public void ClockHandsShowTheTime() {
		ClockScript._t = 3.25f;
		var c = Clock();
		Run(dt);
		// At 3.25 hours the hour hand stands at 3.25 × 30 = 97.5 degrees and the minute hand at
		// 0.25 × 360 = 90.
		Assert.Equal(97.5f, c.hourhand.transform.localEulerAngles.y, 3);
		Assert.Equal(90f, c.minutehand.transform.localEulerAngles.y, 3);
		c.time = 4;
		Run(dt);
		// Setting time on the script moves the shared _t on the next frame.
		Assert.Equal(4f, ClockScript._t);
	}

	[Fact]
	public void ClockSceneTurnsTheClockOnToTheTarget() {
		ClockScript._t = 5;
		// 8 is the hour to reach: from 5, the test expects about 6.5 one second into ClockScene
		// and exactly 8 when scene5 loads.
		ClockScene.LoadLevel(8, "scene5");
		Run(dt);
		Assert.Equal("ClockScene", Level);
		Run(1);
		Assert.Equal(6.5f, ClockScript._t, 1);
		Run(1.1f);
		Assert.Equal(("scene5", 8f), (Level, ClockScript._t));
	}

	static DialogueScript Dialogue(params string[] lines) {
		var d = Add<DialogueScript>();
		d.dialogue = lines;
		d.t = Add<Text>();
		d.nextScene = "next";
		return d;
	}

	[Fact]
	public void DialogueShowsEachLineThenLeaves() {
		var d = Dialogue("a", "b");
		Run(dt, "Mouse0");
		Assert.Equal("a", d.t.text);
		Run(0.1f);
		// Jump moves to the next line just as a click does.
		Run(dt, "Jump");
		Assert.Equal("b", d.t.text);
		Assert.Equal("next", Click());
		Dialogue("a").potentiallyultimate = true;
		Assert.Equal("next", Click());
		// With four warp zones found, a potentiallyultimate dialogue goes to scene15 instead of
		// its nextScene.
		GlobalState.triggered = 4;
		Dialogue("a").potentiallyultimate = true;
		Assert.Equal("scene15", Click());
		ClockScript._t = 1;
		d = Dialogue("a");
		d.clock = true;
		// clockdiff 3 from hour 1 gives 4, which is reached through ClockScene before next loads.
		d.clockdiff = 3;
		Click();
		Run(2.1f);
		Assert.Equal(("next", 4f), (Level, ClockScript._t));
	}

	static NewSceneOnTimeout Timeout(string target) {
		var n = Add<NewSceneOnTimeout>();
		n.t = Add<Text>();
		n.timeout = 1;
		n.targetLevel = target;
		return n;
	}

	[Fact]
	public void TimeoutCountsDownThenLoads() {
		var n = Timeout("next");
		Run(0.5f);
		// The text counts down the seconds left, here 1 − 0.5 = 0.5.
		Assert.Equal(0.5f, float.Parse(n.t.text), 1);
		Run(0.6f);
		Assert.Equal(("next", "0"), (Level, n.t.text));
		ClockScript._t = 5;
		n = Timeout("after");
		n.clock = true;
		n.clockdiff = -2;
		// One second of timeout runs first, then ClockScene takes hour 5 back by 2 to 3.
		Run(3.2f);
		Assert.Equal(("after", 3f), (Level, ClockScript._t));
	}

	// A camera at the origin looking along +z clicks once at a switch z ahead.
	static (Color, bool) Aim(float z, int layer, string tag) {
		// Play with no scenes empties objects and also drops the constructor's ClockScene
		// registration.
		Engine.Play("test");
		var cam = Add<RayCaster>();
		cam.ri = Add<RawImage>();
		var target = Add<GameObjectEnabler>();
		target.gameObject.AddComponent<Collider>();
		target.transform.position = new Vector3(0, 0, z);
		target.gameObject.layer = layer;
		target.tag = tag;
		target.toEnable = Hidden();
		Run(dt);
		// The colour is read after one frame and before the click, so it shows the effect of
		// aiming alone.
		var color = cam.ri.color;
		Run(dt, "Mouse0");
		return (color, target.toEnable.activeSelf);
	}

	[Fact]
	public void CrosshairMarksAndTriggersClickablesInRange() {
		Assert.Equal((Color.red, true), Aim(5, 0, "clickable"));
		// A target that is untagged, out of range at 11, or on layer 2 or 8 leaves the crosshair
		// white at alpha 0.407, and clicking it shows nothing.
		foreach (var (z, layer, tag) in new[] { (5f, 0, "Untagged"), (11f, 0, "clickable"), (5f, 2, "clickable"), (5f, 8, "clickable") })
			Assert.Equal((new Color(1, 1, 1, 0.407f), false), Aim(z, layer, tag));
	}

	[Fact]
	public void DoorOpensOnce() {
		var door = Add<DoorOpen>();
		door.openedDoor = Hidden();
		door.Trigger();
		Assert.Equal((true, false), (door.openedDoor.activeSelf, door.gameObject.activeSelf));
		door.openedDoor.SetActive(false);
		door.Trigger();
		Assert.False(door.openedDoor.activeSelf);
	}

	[Fact]
	public void SwitchUntagsShowsAndHides() {
		var s = Add<GameObjectEnabler>();
		s.tag = "clickable";
		s.toEnable = Hidden();
		s.toDisable = new GameObject();
		s.Trigger();
		Assert.Equal(("Untagged", true, false), (s.tag, s.toEnable.activeSelf, s.toDisable.activeSelf));
		// With both targets null, the test passes only if Trigger does not throw.
		Add<GameObjectEnabler>().Trigger();
	}

	[Fact]
	public void SceneLinkLoadsItsTarget() {
		var s = Add<SceneTargetter>();
		s.TargetScene = "next";
		s.SendMessage("Trigger");
		// LoadLevel only records the name and Step loads it at its end, hence one frame.
		Run(dt);
		Assert.Equal("next", Level);
	}

	[Fact]
	public void Scene4ClickTurnsTheClockSevenHours() {
		ClockScript._t = 2;
		Add<Scene4_gotoclick>().Trigger();
		Run(dt);
		Assert.Equal("ClockScene", Level);
		Run(2.1f);
		// Seven hours from 2 gives 9, and then scene5 loads.
		Assert.Equal(("scene5", 9f), (Level, ClockScript._t));
	}

	[Fact]
	public void WarpZoneCountsOnceAndTurnsTheClockBack() {
		ClockScript._t = 30;
		var zone = Add<WarpZone>();
		zone.warpzone = 2;
		Run(dt);
		zone.SendMessage("OnTriggerEnter", Add<Collider>());
		zone.SendMessage("OnTriggerEnter", Add<Collider>());
		// A second entry counts nothing more and logs EEK once through Debug.LogError.
		Assert.Equal((1, "EEK"), (GlobalState.triggered, Engine.errors.Single()));
		Run(2.1f);
		Assert.Equal(("scene14_door1", 6f), (Level, ClockScript._t));
		zone = Add<WarpZone>();
		zone.warpzone = 2;
		Run(dt);
		// Once zone 2 has counted, a new zone with the same number is inactive after its first
		// frame.
		Assert.False(zone.gameObject.activeSelf);
	}

	[Fact]
	public void DeathCubeReloadsTheLevel() {
		int made = 0;
		// room is index 1, and its builder counts creations: the first load makes made 1 and the
		// reload makes it 2.
		Engine.Play("room", ("other", null), ("room", () => made++));
		var cube = Add<DeathCube>();
		Run(0.5f);
		cube.SendMessage("OnTriggerEnter", Add<Collider>());
		Run(dt);
		// The reload resets timeSinceLevelLoad and deactivates the cube, which was not kept.
		Assert.Equal(("room", 2, 0f, false), (Level, made, Time.timeSinceLevelLoad, cube.gameObject.activeSelf));
	}

	[Fact]
	public void FaceChangesThenLeaves() {
		foreach (int found in new[] { 0, 4 }) {
			GlobalState.triggered = found;
			var f = Add<FaceChangeScript>();
			f.target = new GameObject();
			f.otherFace = new Mesh();
			var filter = f.target.AddComponent<MeshFilter>();
			Click();
			Assert.Same(f.otherFace, filter.sharedMesh);
			Assert.Equal(found == 4 ? "scene15" : "scene13", Click());
		}
	}

	[Fact]
	public void ClickCounterSwapsAndLeavesOnTheTwentyFirst() {
		var j = Add<JerkoffScript>();
		j.low = new GameObject();
		j.high = new GameObject();
		j.text = Add<Text>();
		Click();
		Assert.Equal((false, true, "1/20"), (j.low.activeSelf, j.high.activeSelf, j.text.text));
		Click();
		Assert.Equal((true, false, "2/20"), (j.low.activeSelf, j.high.activeSelf, j.text.text));
		// These are clicks 3 to 20, one frame each; the count stops at 20 and the level stays.
		for (int i = 2; i < 20; i++) Run(dt, "Mouse0");
		Assert.Equal(("test", "20/20"), (Level, j.text.text));
		Run(dt, "Mouse0");
		Assert.Equal(("scene14_sink3", "20/20"), (Level, j.text.text));
	}

	[Fact]
	public void ClicksSpawnTenThenLeave() {
		var p = Add<PoopScript>();
		p.text = Add<Text>();
		p.poopPrefab = Hidden();
		p.poopPrefab.name = "poop";
		p.dist = 2;
		Run(dt, "Mouse0");
		var first = Engine.objects.Single(o => o.name == "poop(Clone)");
		// The clone is active even though the prefab is hidden, and its z equals dist, 2 ahead
		// along +z from the origin.
		Assert.Equal(("1/10", true, 2f), (p.text.text, first.activeSelf, first.transform.position.z));
		for (int i = 1; i < 10; i++) Run(dt, "Mouse0");
		Assert.Equal(("10/10", 10), (p.text.text, Engine.objects.Count(o => o.name == "poop(Clone)")));
		Run(dt, "Mouse0");
		// An eleventh click spawns nothing more and loads scene14_toilet2.
		Assert.Equal(("10/10", "scene14_toilet2"), (p.text.text, Level));
	}

	[Fact]
	public void MusicFollowsTheLevelAndEscapeQuits() {
		AudioClip a = new AudioClip(), b = new AudioClip();
		var m = Add<MusicPlayer>();
		var source = m.gameObject.AddComponent<AudioSource>();
		m.tracks = new[] { new MusicPlayer.MusicTrack { name = "test", ac = a }, new MusicPlayer.MusicTrack { name = "b", ac = b } };
		// Kept so that the player and its source survive the loads below.
		Object.DontDestroyOnLoad(m.gameObject);
		Run(dt);
		Assert.Equal((a, true), (source.clip, source.isPlaying));
		foreach (var level in new[] { "b", "c" }) {
			Application.LoadLevel(level);
			Run(2 * dt);
			// Level c has no track, so b keeps playing.
			Assert.Equal((b, true, false), (source.clip, source.isPlaying, Engine.quit));
		}
		Run(dt, "Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void FollowerHeadsForAFarPlayer() {
		var f = Add<NavMeshFollow>();
		var agent = f.gameObject.AddComponent<NavMeshAgent>();
		f.player = new GameObject();
		f.player.transform.position = new Vector3(0, 0, 5);
		Run(dt);
		// At 5 away the destination stays at the zero default; at 20 it is set to the player's
		// position.
		Assert.Equal(new Vector3(), agent.destination);
		f.player.transform.position = new Vector3(0, 0, 20);
		Run(dt);
		Assert.Equal(new Vector3(0, 0, 20), agent.destination);
	}

	[Fact]
	public void CursorStaysHiddenThroughLoads() {
		var h = Add<HideCursor>();
		Run(dt);
		Application.LoadLevel("next");
		Run(dt);
		Assert.Equal((false, true), (Cursor.visible, Engine.objects.Contains(h.gameObject)));
	}

	[Fact]
	public void AutoRotateTurnsByRotEachSecond() {
		var r = Add<AutoRotate>();
		r.rot = new Vector3(0, 90, 0);
		Run(1);
		// 90 degrees per second over 60 frames of 1/60 s gives 90.
		Assert.Equal(90f, r.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void WobbleMovesWithinAmount() {
		var w = Add<WobblePosition>();
		w.amount = 2;
		var seen = Enumerable.Range(0, 180).Select(i => { Run(dt); return w.transform.localPosition; }).ToList();
		// Every coordinate stays within 0 to amount, and over 180 frames more than 100 of the
		// positions differ.
		Assert.All(seen.SelectMany(p => new[] { p.x, p.y, p.z }), v => Assert.InRange(v, 0, 2));
		Assert.True(seen.Distinct().Count() > 100);
	}
}
