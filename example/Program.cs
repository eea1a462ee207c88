// The start: plays the engine's part for a short run of the game, from the title to the quit.
using UnityEngine;
using UnityEngine.UI;

AudioSource music = null;
Text dialogue = null;
RawImage crosshair = null;
Collider zone = null, player = null;

Engine.Play("Title",
	("Title", () => {
		Add<TitleScript>();
		// The Title scene loads a second time; the HideCursor object survives loads (the cursor
		// test in JobTests shows this), so the music source made on the first load is still there,
		// and returning here stops a second source and player being added.
		if (music != null) return;
		var hide = Add<HideCursor>();
		music = hide.gameObject.AddComponent<AudioSource>();
		hide.gameObject.AddComponent<MusicPlayer>().tracks = new[] {
			new MusicPlayer.MusicTrack { name = "Title", ac = new AudioClip { name = "title theme" } },
			new MusicPlayer.MusicTrack { name = "Scene1", ac = new AudioClip { name = "morning theme" } } };
	}),
	("Scene1", () => {
		var d = Add<DialogueScript>();
		d.dialogue = new[] { "Morning already?", "Time to get up." };
		// The same Text is also kept in dialogue so that the loop can print each line it shows.
		d.t = dialogue = Add<Text>();
		d.clock = true;
		d.clockdiff = 3;
		d.nextScene = "scene4";
	}),
	("ClockScene", () => {
		var c = Add<ClockScript>();
		c.hourhand = new GameObject("hour hand");
		c.minutehand = new GameObject("minute hand");
		Add<ClockScene>().cs = c;
	}),
	("scene4", () => {
		// The camera object keeps its default position and angles, so it looks along +z from the
		// origin and the target 5 ahead is inside the range of 10.
		var cam = Add<RayCaster>();
		cam.ri = crosshair = Add<RawImage>();
		cam.range = 10;
		var target = Add<Scene4_gotoclick>();
		target.tag = "clickable";
		target.transform.position = new Vector3(0, 0, 5);
		target.gameObject.AddComponent<Collider>();
	}),
	("scene5", () => {
		zone = Add<WarpZone>().gameObject.AddComponent<Collider>();
		player = Add<Collider>();
	}),
	("scene14_sink1", () => {
		var n = Add<NewSceneOnTimeout>();
		n.timeout = 1;
		n.t = Add<Text>();
		n.targetLevel = "Title";
	}));

// The player acts every half second: Jump on the first title, Escape on the next, clicks, and walks into the warp zone.
string level = null, line = null;
AudioClip clip = null;
bool red = false;
int found = 0, titles = 0, frame = 0;
// There are at most 6000 frames of 1/60 s, which is 100 seconds, so a run that never quits still
// ends.
for (int n = 0; n < 6000 && !Engine.quit; n++) {
	if (level != Application.loadedLevelName) {
		level = Application.loadedLevelName;
		frame = 0;
		if (level == "Title") titles++;
		System.Console.WriteLine("level " + level + ", clock at " + ClockScript._t);
	}
	// frame restarts at 0 on each load, so the first action comes 30 frames (half a second) after
	// a level appears.
	bool act = ++frame % 30 == 0;
	string key = !act ? null : level == "Title" ? (titles > 1 ? "Escape" : "Jump") : level is "Scene1" or "scene4" ? "Mouse0" : null;
	// Sent to the zone's object, the message reaches the WarpZone beside the collider, the same as
	// if the player's collider walked in.
	if (act && level == "scene5") zone.SendMessage("OnTriggerEnter", player);
	Engine.Step(1 / 60f, key is null ? [] : [key]);

	if (dialogue != null && dialogue.text != line) System.Console.WriteLine("dialogue: " + (line = dialogue.text));
	if (music.isPlaying && music.clip != clip) System.Console.WriteLine("music: " + (clip = music.clip).name);
	bool nowRed = crosshair != null && crosshair.color.Equals(Color.red);
	if (nowRed && !red) System.Console.WriteLine("crosshair turns red");
	red = nowRed;
	if (GlobalState.triggered > found) System.Console.WriteLine("warp zones found: " + GlobalState.triggered);
	found = GlobalState.triggered;
}
System.Console.WriteLine(Engine.quit ? "quit" : "no quit");
// The exit code is 0 when Application.Quit was reached within the frame limit, and 1 otherwise.
return Engine.quit ? 0 : 1;

static T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();
