// The host: boots scene init, then reads one command a line from stdin (# starts a comment) and
// plays the frames, touches and taps that it asks for. See README for the commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEditor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// How many in-between steps drag, pinch and swipe split a motion into: drag and pinch run one
	/// frame per step, and swipe makes one OnDrag call per step.
	/// </summary>
	private const int Steps = 10;

	public static void Main()
	{
		Console.OutputEncoding = Encoding.UTF8;
		// Invariant culture for this thread and new ones, so Numbers parses "0.5" and Show prints
		// F2 values with a dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Scenes must be registered before LoadNow can find "init"; two frames then run before the
		// first command is read.
		Scenes.Register();
		PlayerLoop.LoadNow("init");
		Frames(2);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Everything from the first '#' is dropped, so "tap 10 20 # corner" becomes "tap 10
			// 20"; a '#' inside an argument cuts it off too.
			line = line.Split('#')[0].Trim();
			if (line.Length == 0) continue;
			try {
				// The command is the word before the first space and args is the trimmed rest, or
				// "" with no space: "inspector SaveManager Reset" gives "inspector" and
				// "SaveManager Reset".
				Execute(line.Split(new[] { ' ' }, 2)[0], line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1).Trim() : "");
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.WriteLine("error: " + line + ": " + e.Message);
			}
		}
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++) PlayerLoop.RunFrame();
	}

	private static void Frame(Vector2 position, bool down, bool held, bool up)
	{
		// The buttons count for exactly one frame; afterwards the pointer stays at the same
		// position with nothing pressed.
		Input.SetMouse(position, down, held, up);
		PlayerLoop.RunFrame();
		Input.SetMouse(position, false, false, false);
	}

	private static float[] Numbers(string args)
	{
		// Repeated spaces are skipped; a word that is not a number throws FormatException, which
		// Main reports.
		return args.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
	}

	/// <summary>A path of names from a root; "name[N]" is the N-th (from 1) of the children so named.</summary>
	private static GameObject Find(string path)
	{
		Transform found = null;
		foreach (string part in path.Split('/')) {
			string name = part;
			int n = 1, open = part.LastIndexOf('[');
			// open > 0 needs a name before the bracket: "Panel[2]" gives name "Panel" and n = 2,
			// while "[2]" is looked up as a plain name; a non-number in the brackets throws
			// FormatException.
			if (open > 0 && part.EndsWith("]")) {
				name = part.Substring(0, open);
				n = int.Parse(part.Substring(open + 1, part.Length - open - 2));
			}
			// The first part is matched among live root objects, and each later part among the
			// direct children of the previous match.
			var list = found == null ? PlayerLoop.Live().Where(g => g.transform.parent == null).Select(g => g.transform) : found.Cast<Transform>();
			// Skip(n - 1) takes the n-th of the same-named; an n of 0 or less behaves like 1.
			found = list.Where(t => t.name == name).Skip(n - 1).FirstOrDefault();
			if (found == null) return null;
		}
		return found.gameObject;
	}

	private static GameObject OnScreen(string path)
	{
		GameObject go = Find(path);
		// An object is off screen when it or any ancestor is inactive, so everything under a
		// hidden popup fails here.
		if (go != null && go.activeInHierarchy) return go;
		Console.WriteLine("error: " + path + " is not on the screen");
		return null;
	}

	/// <summary>The nearest object from go up that has a handler of type T.</summary>
	private static T Handler<T>(GameObject go) where T : class
	{
		// The search starts at go itself, so a handler on the object wins over one on a parent.
		for (Transform t = go.transform; t != null; t = t.parent) {
			T h = t.gameObject.GetComponents<T>().FirstOrDefault();
			if (h != null) return h;
		}
		return null;
	}

	private static void Execute(string command, string args)
	{
		float[] n;
		switch (command) {
		case "wait":
			// Seconds become frames at the current deltaTime, rounded: with deltaTime 0.02, "wait
			// 1" runs 50 frames.
			Frames((int)Math.Round(Numbers(args)[0] / Time.deltaTime));
			break;
		case "tap":
			n = Numbers(args);
			Frame(new Vector2(n[0], n[1]), true, true, false);
			Frame(new Vector2(n[0], n[1]), false, false, true);
			break;
		case "drag":
			n = Numbers(args);
			Frame(new Vector2(n[0], n[1]), true, true, false);
			// After the press frame, Steps held frames move in a straight line and the last lands
			// on the end point: "drag 0 0 100 0" visits x = 10, 20 … 100, then releases there,
			// Steps + 2 frames in all.
			for (int i = 1; i <= Steps; i++) Frame(new Vector2(n[0] + (n[2] - n[0]) * i / Steps, n[1] + (n[3] - n[1]) * i / Steps), false, true, false);
			Frame(new Vector2(n[2], n[3]), false, false, true);
			break;
		case "pinch":
			n = Numbers(args);
			for (int i = 0; i <= Steps; i++) {
				// d is half the distance between two touches on a horizontal line around (960,
				// 540), going from n[0] to n[1] over Steps + 1 frames: "pinch 200 400" starts at x
				// 860 and 1060 and ends at 760 and 1160.
				float d = (n[0] + (n[1] - n[0]) * i / Steps) / 2;
				Input.SetTouches(new Vector2(960 - d, 540), new Vector2(960 + d, 540));
				PlayerLoop.RunFrame();
			}
			// Clearing the touches and running one more frame lets the game see them lifted.
			Input.SetTouches();
			PlayerLoop.RunFrame();
			break;
		case "key":
			Input.SetKey(args);
			PlayerLoop.RunFrame();
			Input.SetKey(null);
			break;
		case "press":
			Press(args);
			break;
		case "swipe":
			Swipe(args);
			break;
		case "answer":
			// A frame runs whether or not a dialog was open, so whatever the answer sends is
			// followed by a frame.
			if (!Plugins.Answer(int.Parse(args))) Console.WriteLine("error: no dialog is open");
			PlayerLoop.RunFrame();
			break;
		case "push":
			Parse.ParsePush.Receive(args);
			PlayerLoop.RunFrame();
			break;
		case "inspector":
			Inspector(args);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("error: unknown command " + command);
			break;
		}
	}

	/// <summary>The EventSystem's part on a UI object: pointer down, pointer up, click.</summary>
	private static void Press(string path)
	{
		GameObject go = OnScreen(path);
		if (go == null) return;
		// No position is set; pointerPress and pointerEnter name the object itself, not the
		// handler found above it.
		var data = new PointerEventData { pointerPress = go, pointerEnter = go };
		Handler<IPointerDownHandler>(go)?.OnPointerDown(data);
		Handler<IPointerUpHandler>(go)?.OnPointerUp(data);
		// Down, up and click run in that order, each on its own nearest handler, and a missing
		// handler is skipped; unlike tap, no input frame runs, only one frame afterwards.
		Handler<IPointerClickHandler>(go)?.OnPointerClick(data);
		PlayerLoop.RunFrame();
	}

	/// <summary>A drag that begins on a UI object, handled by the nearest scroll view.</summary>
	private static void Swipe(string args)
	{
		// Args are "path dx dy" split on single spaces, so the path can hold no space; a missing
		// part throws IndexOutOfRangeException, which Main reports.
		string[] parts = args.Split(' ');
		GameObject go = OnScreen(parts[0]);
		if (go == null) return;
		float[] n = Numbers(parts[1] + " " + parts[2]);
		// The total move is shared evenly: "swipe Scroll 0 -300" gives steps of (0, -30), and the
		// pointer ends at (960, 240).
		var step = new Vector2(n[0] / Steps, n[1] / Steps);
		var data = new PointerEventData { pointerPress = go, pointerEnter = go, position = new Vector2(960, 540) };
		Handler<IBeginDragHandler>(go)?.OnBeginDrag(data);
		for (int i = 0; i < Steps; i++) {
			data.position += step;
			data.delta = step;
			Handler<IDragHandler>(go)?.OnDrag(data);
		}
		Handler<IEndDragHandler>(go)?.OnEndDrag(data);
		PlayerLoop.RunFrame();
	}

	/// <summary>The Editor's part: draws the [Button] fields of the object's scripts, clicking one.</summary>
	private static void Inspector(string args)
	{
		// The first word is the object path and the rest, which may hold spaces, is the label to
		// click; without a label parts[1] throws.
		string[] parts = args.Split(new[] { ' ' }, 2);
		GameObject go = Find(parts[0]);
		if (go == null) {
			Console.WriteLine("error: no object " + parts[0]);
			return;
		}
		Type[] drawers = typeof(ButtonDrawer).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(PropertyDrawer))).ToArray();
		// The label is set only for this walk and cleared after it.
		GUI.ClickLabel = parts[1];
		foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>()) {
			foreach (FieldInfo field in script.GetType().GetFields()) {
				foreach (PropertyAttribute attr in field.GetCustomAttributes<PropertyAttribute>()) {
					// A drawer matches only when its CustomPropertyDrawer names the attribute's
					// exact type; the first match is used, with a new instance for each attribute
					// drawn.
					Type drawer = drawers.FirstOrDefault(d => d.GetCustomAttribute<CustomPropertyDrawer>()?.Type == attr.GetType());
					if (drawer != null) ((PropertyDrawer)Activator.CreateInstance(drawer)).Draw(attr, script, field.Name);
				}
			}
		}
		GUI.ClickLabel = null;
	}

	private static string PathOf(Transform t)
	{
		if (t.parent == null) return t.name;
		var same = t.parent.Cast<Transform>().Where(c => c.name == t.name).ToList();
		// Mirrors Find: an index, counted from 1, is added only when siblings share the name, so
		// children a, b, a give ".../a[2]" for the second a; roots never get one.
		return PathOf(t.parent) + "/" + t.name + (same.Count > 1 ? "[" + (same.IndexOf(t) + 1) + "]" : "");
	}

	private static string Xyz(Vector3 v) { return string.Format("({0:F2}, {1:F2}, {2:F2})", v.x, v.y, v.z); }

	/// <summary>The screen as text, one line an item.</summary>
	private static void Show()
	{
		Console.WriteLine("scene: " + PlayerLoop.SceneName);
		GameObject[] live = PlayerLoop.Live().Where(g => g.activeInHierarchy).ToArray();
		foreach (GameObject go in live) {
			// Popups are listed first, each only while its UI object is active.
			foreach (PopupBase p in go.GetComponents<PopupBase>()) if (p.UI != null && p.UI.activeInHierarchy) Console.WriteLine("popup: " + p.GetType().Name);
		}
		foreach (GameObject go in live) {
			Text text = go.GetComponent<Text>();
			// Newlines are written as \n so each item keeps one line.
			if (text != null && !string.IsNullOrEmpty(text.text)) Console.WriteLine("text: {0} = {1}", PathOf(go.transform), text.text.Replace("\n", "\\n"));
			Image image = go.GetComponent<Image>();
			if (image != null) {
				// The size is that of the sprite's texture; "dimmed" means alpha below 1.
				Console.WriteLine("image: {0}{1}{2}", PathOf(go.transform),
					image.sprite != null ? string.Format(" {0}x{1}", image.sprite.texture.width, image.sprite.texture.height) : "",
					image.color.a < 1 ? " dimmed" : "");
			}
			Button button = go.GetComponent<Button>();
			if (button != null) Console.WriteLine("button: {0} {1}", PathOf(go.transform), button.interactable ? "on" : "off");
		}
		GameObject set = GameObject.Find("stage/set");
		if (set != null) {
			foreach (Transform t in set.transform) {
				if (!t.gameObject.activeInHierarchy) continue;
				// The cell is the world x and z truncated toward zero: a piece at (2.9, 0, 4) is
				// cell (2, 4).
				var pos = new Position((int)t.position.x, (int)t.position.z);
				Console.WriteLine("board: {0} ({1}, {2}) {3}", t.name.Replace("(Clone)", ""), pos.X, pos.Y, StageManager.Instance.GetGimmick(pos));
			}
		}
		foreach (GameObject go in live) {
			Cube cube = go.GetComponent<Cube>();
			if (cube == null) continue;
			// _IsGhost is private, so it is read by reflection.
			bool ghost = (bool)typeof(Cube).GetField("_IsGhost", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cube);
			Console.WriteLine("cube: {0}{1}", ghost ? "ghost " : "", Xyz(go.transform.position));
		}
		Camera camera = Camera.main;
		// The camera's position relative to its parent is printed, not its world position.
		if (camera != null) Console.WriteLine("camera: {0} size {1:F2}", Xyz(camera.transform.localPosition), camera.orthographicSize);
		GameObject bgm = GameObject.Find("SoundManager/bgm");
		if (bgm != null) {
			AudioSource[] sources = bgm.GetComponents<AudioSource>();
			// The first source that is playing or paused wins, and its index is cast to
			// SoundManager.Bgm; Scenes adds one source to bgm for each Bgm value.
			int playing = Array.FindIndex(sources, s => s.isPlaying || s.isPaused);
			Console.WriteLine(playing < 0 ? "bgm: none" : string.Format("bgm: {0}{1} volume {2:F2}",
				(SoundManager.Bgm)playing, sources[playing].isPaused ? " paused" : "", sources[playing].volume));
		}
	}
}
