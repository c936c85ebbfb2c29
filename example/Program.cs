// The example host: it does the part of the Unity engine's scene and player for the game's
// scripts. It builds the level in code, every object a blank placeholder, runs its frames through
// the engine stand-in in stubs/, and takes commands from standard input, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the level in code and advances it in frames of fixed length; the tests reuse Build, Find
/// and Wait.
/// </summary>
public static class Level {
	public const float FrameTime = 0.02f;

	/// <summary>
	/// Constructing a GameObject already adds it to Engine.objects, so every object made here is in
	/// the level before its position is set.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	/// <summary>
	/// Each call returns a new style with opaque white text, so the five GUI styles below never
	/// share one object.
	/// </summary>
	static GUIStyle Style() => new GUIStyle { normal = { textColor = new Color(1, 1, 1, 1) } };

	public static void Build() {
		var game = new GameObject("GameController").AddComponent<GameController>();
		var time = new GameObject("TimeController").AddComponent<TimeController>();
		var events = new GameObject("EventController").AddComponent<EventController>();
		var creator = new GameObject("EventCreator").AddComponent<EventCreator>();
		var player = Make("Player", 0, 1, -20);
		player.AddComponent<CollisionEventSender>().theGameController = game.gameObject;
		player.AddComponent<Collider>();
		var camera = Make("Camera", 0, 2, -20);
		camera.AddComponent<MouseLook>();
		var record = new GameObject("PersonController").AddComponent<PersonHistoryRecord>();
		var gui = new GameObject("GUI").AddComponent<GUIController>();
		new GameObject("System").AddComponent<SystemController>().ifFullScreen = true;
		Make("Music", 0, 3, 0).AddComponent<MusicPlayController>().thePerson = player.transform;
		Make("Roof", 0, 10, 0).AddComponent<Collider>();
		Make("TheDoor", 0, 1, 20).AddComponent<Collider>();

		game.theTimeController = time.gameObject;
		game.thePersonController = record.gameObject;
		game.thePerson = player;
		game.theEventCreator = creator.gameObject;
		game.timeChooserState = new bool[3];

		// Each series plays the stretch from 0 to 6 seconds in its own order.
		time.theEventController = events.gameObject;
		time.thePersonController = record.gameObject;
		time.timeSeries1 = new float[] { 0, 6 };
		time.timeSeries2 = new float[] { 0, 2, 4, 6, 2, 4 };
		time.timeSeries3 = new float[] { 0, 1, 3, 6, 1, 3 };
		// A brick is raised at each event time that the playing series passes, at the spawn point
		// of the same index: 1.5 at Spawn1 (z -10), 3.5 at Spawn2, 5 at Spawn3.
		time.eventPointTime = new float[] { 1.5f, 3.5f, 5 };

		events.eventState = new bool[3];
		events.theEventCreator = creator.gameObject;

		// Three prefabs and three spawn points, one for each event time; createdEvents has room
		// for ten raised objects.
		creator.eventPrefab = new GameObject[3];
		creator.thePositions = new Transform[3];
		creator.createdEvents = new GameObject[10];
		creator.eventIfCreate = new bool[3];
		for (int i = 0; i < 3; i++) {
			var brick = new GameObject("Brick");
			brick.AddComponent<DeleteAuto>();
			brick.AddComponent<Collider>();
			// The brick is a prefab. Once taken out of the level, its DeleteAuto never gets Start
			// or Update and Find never returns it. Instantiate copies its components into a new
			// object, which does join the level.
			Engine.objects.Remove(brick);
			creator.eventPrefab[i] = brick;
			// Spawn points sit 8 up, at z -10, 0 and 10 for i = 0, 1, 2.
			creator.thePositions[i] = Make("Spawn" + (i + 1), 0, 8, i * 10 - 10).transform;
		}
		creator.firstFlour = new GameObject[6];
		// Six floor tiles 12 apart, at z -30, -18, -6, 6, 18 and 30.
		for (int i = 0; i < 6; i++) (creator.firstFlour[i] = Make("Floor" + (i + 1), 0, 0, i * 12 - 30)).AddComponent<PositionCircle>();
		creator.createdFlours = new GameObject[6];
		creator.floursPosition = new Vector3[6];
		creator.floursRotation = new Quaternion[6];

		record.thePerson = player.transform;
		record.theEye = camera.transform;
		record.theCamera = camera;
		record.theTimeController = time.gameObject;
		record.theGameController = game.gameObject;
		record.theCollision = player;

		gui.firstStyle = Style();
		gui.secondStyle = Style();
		gui.leftStyle = Style();
		gui.rightStyle = Style();
		gui.centerStyle = Style();
		gui.theGameController = game.gameObject;
		gui.thePersonController = record.gameObject;
		gui.ifPause = true;
	}

	// With several objects of one name, the last made.
	public static GameObject Find(string name) => Engine.objects.LastOrDefault(o => o.name == name);

	/// <summary>
	/// The frame count is rounded, so 1.6 s gives 80 frames and 2.02 s gives 101. A zero or
	/// negative time runs none, and a quit request stops the loop at the next frame boundary.
	/// </summary>
	public static void Wait(float seconds) {
		for (int i = (int)MathF.Round(seconds / FrameTime); i > 0 && !Engine.quitRequested; i--) Engine.Frame(FrameTime);
	}
}

public static class Program {
	public static void Main() {
		// Invariant culture makes float.TryParse read a point as the decimal mark and Show print
		// one, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The builder must be set before Load, which calls it; Frame calls Load again when the
		// game asks for a level load.
		Engine.levelBuilder = Level.Build;
		Engine.Load();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null) Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		if (Engine.quitRequested) Console.WriteLine("The game has quit.");
	}

	static void Run(string[] w) {
		// There is one entry for each word after the command, NaN where the word is no number. So
		// n[0] is w[1], and for place the name is n[0], the coordinates n[1] to n[3] and the
		// optional yaw n[4].
		float[] n = w.Skip(1).Select(s => float.TryParse(s, out var v) ? v : float.NaN).ToArray();
		var o = w.Length > 1 ? Level.Find(w[1]) : null;
		string command = w.Length > 0 ? w[0] : "";
		// A NaN duration fails n[0] >= 0. The labels printed are those of the last frame run;
		// after wait 0 they are left over from before.
		if (command == "wait" && w.Length == 2 && n[0] >= 0) {
			Level.Wait(n[0]);
			foreach (var l in GUI.labels) Console.WriteLine($"{l.text}  (size {l.fontSize}, alpha {l.color.a:0.00})");
		}
		else if (command == "press" && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key) && Enum.IsDefined(key)) Engine.keys.Add(key);
		else if (command == "look" && w.Length == 2 && !float.IsNaN(n[0])) Engine.axes["Mouse Y"] = n[0];
		else if (!(command == "touch" && w.Length == 2 || command == "inspect" && w.Length == 2
			|| command == "place" && (w.Length == 5 || w.Length == 6) && !n.Skip(1).Any(float.IsNaN))) Console.WriteLine("Cannot read: " + string.Join(' ', w));
		else if (o == null) Console.WriteLine("No object named " + w[1] + " in the level.");
		else if (command == "touch") Engine.Touch(Level.Find("Player"), o);
		else if (command == "inspect") Inspect(o);
		else {
			o.transform.position = new Vector3(n[1], n[2], n[3]);
			// Only the y angle changes; x and z are kept.
			if (w.Length == 6) o.transform.eulerAngles = new Vector3(o.transform.eulerAngles.x, n[4], o.transform.eulerAngles.z);
		}
	}

	static void Inspect(GameObject o) {
		// Transform sits outside the components list and gameObject is a property, so only the
		// scripts' public fields are listed.
		Console.WriteLine($"{o.name} at {Show(o.transform.position)}, angles {Show(o.transform.eulerAngles)}");
		foreach (var c in o.components)
			foreach (var f in c.GetType().GetFields()) Console.WriteLine($"  {c.GetType().Name}.{f.Name} = {Show(f.GetValue(c))}");
	}

	/// <summary>
	/// Cases are tried in order. string comes before IEnumerable because a string is also a
	/// sequence of chars. A UnityEngine.Object tests false through its bool conversion once
	/// destroyed.
	/// </summary>
	static string Show(object value) {
		switch (value) {
			case null: return "null";
			case UnityEngine.Object u: return u ? u.name : "(destroyed)";
			case Vector3 v: return $"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})";
			case float f: return f.ToString("0.##");
			case string s: return s;
			case IEnumerable e:
				var items = e.Cast<object>().ToList();
				// A collection shows its count and at most four items, each through Show again;
				// timeSeries2, for example, prints as 6 [0, 2, 4, 6, ...].
				return $"{items.Count} [{string.Join(", ", items.Take(4).Select(Show))}{(items.Count > 4 ? ", ..." : "")}]";
			default: return value.ToString();
		}
	}
}
