using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {

	const float dt = 1 / 60f;

	public JobTests() {
		Engine.Play("test", ("ClockScene", () => Add<ClockScene>().cs = Clock()));
		GlobalState.Reset();
		ClockScript._t = 0;
	}

	static T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();

	static ClockScript Clock() {
		var c = Add<ClockScript>();
		c.hourhand = new GameObject();
		c.minutehand = new GameObject();
		return c;
	}

	// Frames for that many seconds, the inputs pressed in the first.
	static void Run(float seconds, params string[] inputs) {
		Engine.Step(dt, inputs);
		for (int i = 1; i < System.Math.Round(seconds / dt); i++) Engine.Step(dt);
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
}
