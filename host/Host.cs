// Stands in for the Unity editor's scenes and player: builds the scenes "logo" and "level" in code (the
// objects, tags and inspector links the scripts expect, with placeholder geometry and blank art), runs
// the stand-in engine's frames and turns typed commands into clicks, key presses and button presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
	/// <summary>
	/// Every button made by Button, under the name it was given; two are called "menu", so press
	/// takes the first one of that name that Shows puts on screen.
	/// </summary>
	static readonly List<(string name, GameObject button, Action action)> buttons = new List<(string, GameObject, Action)>();
	/// <summary>
	/// The last line printed for each item, keyed by the strings "scene" and "music" or by a Text
	/// or Image component; a line is printed again only when it differs from the one kept here.
	/// </summary>
	static readonly Dictionary<object, string> shown = new Dictionary<object, string>();
	static GameObject music;
	/// <summary>
	/// The level list panel, kept for Shows.
	/// </summary>
	static GameObject levelList;

	// The white's spot in each level, as SetupChallenge places it.
	static readonly float[,] levelSpots = { { 0.42f, 2.03f }, { -1.8f, 1 }, { 0, -0.4f }, { 0, -0.4f }, { -1.6f, -4 }, { -0.51f, 1.19f },
		{ -0.64f, -1.35f }, { 0, -0.4f }, { 0, -0.4f }, { -0.03f, -0.4f }, { -0.03f, -3.18f }, { -0.03f, -3.18f } };

	/// <summary>
	/// The first argument is the save folder, else the current directory; each input line is one
	/// command, until input ends or the game quits.
	/// </summary>
	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Command(line);
	}

	public static void Start(string saveFolder) {
		Engine.Reset();
		buttons.Clear();
		shown.Clear();
		// The screen size puts the stub camera's centre at 960, 540, around which click and look
		// turn pixels into world positions.
		Screen.width = 1920;
		Screen.height = 1080;
		Application.persistentDataPath = saveFolder;
		Engine.AddScene("logo", BuildLogo);
		Engine.AddScene("level", BuildLevel);
		// LoadScene only marks the scene for the next frame, so Run(1) is what builds the logo
		// scene.
		Engine.LoadScene("logo");
		Run(1);
	}

	public static void Command(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		CultureInfo c = CultureInfo.InvariantCulture;
		if (word.Length == 2 && word[0] == "wait" && float.TryParse(word[1], NumberStyles.Float, c, out float seconds)) {
			// Sixty frames a second, rounded: wait 0.2 runs 12 frames and wait 5.9 runs 354.
			Run((int)MathF.Round(seconds * 60));
		} else if (word.Length == 3 && word[0] == "click" && float.TryParse(word[1], NumberStyles.Float, c, out float x)
			&& float.TryParse(word[2], NumberStyles.Float, c, out float y)) {
			// The click lasts one frame: scripts see it during Run(1), and Engine.Frame clears it
			// at the end.
			Input.Click(x, y);
			Run(1);
		} else if (word.Length == 2 && word[0] == "key" && Enum.TryParse(word[1], true, out KeyCode key)) {
			Input.Press(key);
			Run(1);
		} else if (word.Length == 2 && word[0] == "press") {
			// Find gives a default tuple when nothing matches, and the null button below catches
			// that.
			var found = buttons.Find(b => b.name == word[1] && Shows(b.button));
			if (found.button == null) {
				Console.WriteLine("no button " + word[1] + " shows");
			} else {
				// The action runs at once, outside any frame, and the frame after lets the scripts
				// react to it.
				found.action();
				Run(1);
			}
		} else if (word.Length == 1 && word[0] == "look") {
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy && go.GetComponent<Rigidbody>() != null && go.transform.position.y > 0) {
					Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
					Console.WriteLine($"{go.tag} ball at {p.x:F0} {p.y:F0}");
				}
		} else if (word.Length > 0) {
			Console.WriteLine("can't read \"" + line + "\"; commands: wait S, click X Y, press NAME, key NAME, look");
		}
	}

	// Runs frames and prints what changed on screen after each.
	static void Run(int frames) {
		// Reports come only after each whole frame, so a change that is undone within one frame is
		// never printed.
		for (int i = 0; i < frames && !Engine.quit; i++) {
			Engine.Frame();
			Report("scene", "scene: " + Engine.scene, true);
			// "Playing" only means the music object and its AudioSource still exist; if either is
			// gone, this reads stopped.
			Report("music", "music: " + (music != null && music.GetComponent<AudioSource>() != null ? "playing" : "stopped"), true);
			foreach (GameObject go in Engine.objects) {
				Text text = go.GetComponent<Text>();
				Image image = go.GetComponent<Image>();
				if (text != null)
					Report(text, go.name + ": \"" + text.text.Replace("\n", " ") + "\"", Shows(go));
				if (image != null) {
					// An image's first colour is stored before Report runs, so only later changes
					// are printed, and a button that stays white never gets a colour line.
					if (!shown.ContainsKey(image))
						shown[image] = go.name + " colour: " + image.color;
					Report(image, go.name + " colour: " + image.color, Shows(go));
				}
			}
		}
		if (Engine.quit)
			Console.WriteLine("quit");
	}

	// A text shows again each time it comes on screen; a colour is told when it changes.
	static void Report(object item, string state, bool visible) {
		shown.TryGetValue(item, out string last);
		if (visible && state != last)
			Console.WriteLine(state);
		// A hidden image keeps its last printed line, so a colour that changes while hidden is
		// printed when the image shows again; a hidden text is forgotten, so it prints again each
		// time it returns.
		if (visible || !(item is Text))
			shown[item] = visible ? state : last;
		else
			shown.Remove(item);
	}

	// On screen: active, inside the screen's width, and the level list only while the camera is at it.
	static bool Shows(GameObject go) {
		float x = go.transform.position.x;
		// Only the panel itself and its direct children count as the list.
		bool inList = go.transform.parent == levelList.transform || go == levelList;
		// x must lie between -1920 and 3840; the list's items show only while the camera's x is
		// within 1 of 70, so 69.5 shows them and 10.85 does not.
		return go.activeInHierarchy && x > -Screen.width && x < 2 * Screen.width
			&& (!inList || MathF.Abs(Camera.main.transform.position.x - 70) < 1);
	}

	static void BuildLogo() {
		new GameObject("logo").AddComponent<logoScript>();
		music = new GameObject("music");
		music.AddComponent<AudioSource>();
		// The AudioSource makes Run report the music as playing for as long as this object lives.
		music.AddComponent<musicScript>();
	}

	// varScript comes first, so its Start has copied the save before the others read it.
	static void BuildLevel() {
		new GameObject("vars").AddComponent<varScript>();
		// The clips are named so that PlayClipAtPoint prints "sound: white", "sound: pocket" and
		// "sound: tap".
		SoundEffectsHelper sounds = new GameObject("sounds").AddComponent<SoundEffectsHelper>();
		sounds.whiteSound = new AudioClip("white");
		sounds.pocketSound = new AudioClip("pocket");
		sounds.tapSound = new AudioClip("tap");

		GameObject table = new GameObject("table") { tag = "table" };
		// A 4.5 by 9 box centred on the origin: its top is at y 0.5, so a ball of radius 0.15
		// rests at y 0.65, and a ball past x ±2.25 or z ±4.5 has no box under it and falls.
		table.AddComponent<BoxCollider>().size = new Vector3(4.5f, 1, 9);

		GameObject white = Ball("Player", new Vector3(-0.03f, 0.65f, -3.18f), null);
		cueballMove cue = white.AddComponent<cueballMove>();
		GameObject rack = new GameObject("rack");
		// Fifteen letters for rows of 1 to 5 balls, read in order: 7 blue, 7 red, and any other
		// letter black, which here is the middle ball of the third row.
		string colours = "brbrkbrbrbrbrbr";
		List<GameObject> balls = new List<GameObject>();
		for (int row = 0, n = 0; row < 5; row++)
			for (int i = 0; i <= row; i++, n++) {
				string tag = colours[n] == 'b' ? "blue" : colours[n] == 'r' ? "red" : "black";
				// Each row is centred on x 0; row 2, for example, gives x -0.31, 0 and 0.31, and
				// rows are 0.27 apart in z. Neighbours sit about 0.31 apart, just over the 0.3 of
				// two radii, so no two balls touch at the start.
				balls.Add(Ball(tag, new Vector3((i - row / 2f) * 0.31f, 0.65f, 2 + row * 0.27f), rack));
			}
		cue.balls = balls.ToArray();

		GameObject cam = new GameObject("camera") { tag = "MainCamera" };
		// The stub camera projects straight down from its position and ignores the rotation; x
		// 10.85 is the camera's spot for the menu.
		cam.transform.position = new Vector3(10.85f, 8.75f, -10);
		cam.transform.eulerAngles = new Vector3(20, -50, 0);
		cam.AddComponent<Camera>();
		playerInput input = cam.AddComponent<playerInput>();
		input.whiteBall = white;
		input.ballsGame = rack;
		cue.cam = cam;

		GameObject ripple = new GameObject("ripple") { tag = "ripple" };
		SphereCollider shell = ripple.AddComponent<SphereCollider>();
		shell.isTrigger = true;
		shell.radius = 0.05f;
		// A copied Renderer gets a material of its own, so each ripple copy keeps its own colour.
		ripple.AddComponent<Renderer>().material = new Material("ripple");
		ripple.AddComponent<shock>();
		ripple.AddComponent<fade>();
		// Prefab takes the template out of Engine.objects, so the template itself takes no part in
		// frames, physics or raycasts.
		input.Ripple = Engine.Prefab(ripple);

		GameObject canvas = new GameObject("canvas");
		// Panels get no text, so Run never reports them.
		input.menuGUI = Label("menu", canvas, null);
		input.cred1 = Label("credits", input.menuGUI, "");
		input.but1 = Button("play", input.menuGUI, input.MoveCam);
		input.but2 = Button("challenges", input.menuGUI, input.MoveChallenge);

		input.gameGUI = Label("game", canvas, null);
		cue.playerOne = Label("player one", input.gameGUI, "1P");
		cue.playerTwo = Label("player two", input.gameGUI, "");
		// The Image makes Run report this label's colour.
		cue.playerOne.AddComponent<Image>();
		cue.playerTwo.AddComponent<Image>();
		Button("menu", input.gameGUI, input.MoveMenu);

		levelList = input.challGUI = Label("levels", canvas, null);
		// The list starts inactive, so neither it nor its buttons show until a script turns it on.
		levelList.SetActive(false);
		input.cred2 = Label("level credits", levelList, "");
		buttonLevel list = levelList.AddComponent<buttonLevel>();
		list.buttons = new GameObject[12];
		for (int n = 1; n <= 12; n++) {
			// Binds the methods PlayChallenge1 to PlayChallenge12 on playerInput; CreateDelegate
			// throws if one is missing or does not fit Action.
			list.buttons[n - 1] = Button(n.ToString(), levelList, (Action)Delegate.CreateDelegate(typeof(Action), input, "PlayChallenge" + n));
			list.buttons[n - 1].AddComponent<Image>();
			// The fields ballsChall1 to ballsChall12 each get a layout built from that level's row
			// of levelSpots.
			Set(input, "ballsChall" + n, Layout(levelSpots[n - 1, 0], levelSpots[n - 1, 1]));
			// Only the first four levels get a sky material.
			if (n <= 4)
				Set(input, "sky" + n, new Material("sky " + n));
		}
		Button("menu", levelList, input.MoveMenu);

		input.playGUI = Label("play", canvas, null);
		cue.playerThree = Label("player", input.playGUI, "1P");
		cue.playerThree.AddComponent<Image>();
		cue.shotCount = Label("shots", input.playGUI, "SHOTS");
		Button("retry", input.playGUI, input.ReloadChallenge);
		Button("levels", input.playGUI, input.NewChallenge);

		input.tut1 = Label("hint", canvas, "Click the table near the white ball");
		input.tut2 = Label("hint", canvas, "The ripple pushes the white away from the click");
		input.tut3 = Label("hint", canvas, "Pocket every challenge ball");
		input.tut4 = Label("hint", canvas, "Each shot counts once the balls stop");
		cue.playerTextOb = Label("banner", canvas, "");
		cue.playerTextOb.AddComponent<gameText>();
	}

	static GameObject Ball(string tag, Vector3 position, GameObject parent) {
		// The tag doubles as the object's name.
		GameObject ball = new GameObject(tag) { tag = tag };
		ball.transform.position = position;
		ball.transform.SetParent(parent?.transform);
		// Physics scales velocity by 1 - drag × dt in each of 4 sub-steps: 1 - 1.5/240 = 0.99375,
		// so a free ball keeps about 22% of its speed after one second.
		ball.AddComponent<Rigidbody>().drag = 1.5f;
		ball.AddComponent<SphereCollider>().radius = 0.15f;
		ball.AddComponent<destroyObject>();
		return ball;
	}

	// A placeholder layout: one challenge ball beside the white's spot, on the side with room to the edge.
	static GameObject Layout(float x, float z) {
		GameObject layout = new GameObject("layout");
		// x 0 counts as the left side.
		float side = x > 0 ? 1 : -1;
		// The side flips when the ball would land more than 2.05 from the centre line: level 5's
		// spot at x -1.6 would give -2.2, so its ball goes to -1.0 instead.
		if (MathF.Abs(x + side * 0.6f) > 2.05f)
			side = -side;
		Ball("challenge", new Vector3(x + side * 0.6f, 0.65f, z), layout);
		return Engine.Prefab(layout);
	}

	// A UI object under parent; with a text, it holds a Text.
	static GameObject Label(string name, GameObject parent, string text) {
		GameObject label = new GameObject(name);
		label.transform.SetParent(parent.transform);
		label.AddComponent<RectTransform>();
		if (text != null)
			label.AddComponent<Text>().text = text;
		return label;
	}

	static GameObject Button(string name, GameObject panel, Action action) {
		// The button's text is its name upper-cased, such as PLAY, until a script changes it.
		GameObject button = Label(name, panel, name.ToUpperInvariant());
		buttons.Add((name, button, action));
		return button;
	}

	static void Set(playerInput input, string field, object value) {
		// GetField gives null for a name that is not a public field, and SetValue then throws.
		typeof(playerInput).GetField(field).SetValue(input, value);
	}
}
