// The Unity player's part: the scenes and prefabs, each holding the objects and scripts that the
// game's code looks up, binds, sends messages to or wires to buttons, with their fields set. No art:
// no meshes, blank materials and sprites.
using System;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Layers for the tap_dummy prefab and the four arrow panels, each of which also gets a flat
	/// box collider.
	/// </summary>
	private const int LayerTapDummy = 10;
	private const int LayerArrowPanel = 11;

	private static GameObject Go(string name, GameObject parent = null, bool ui = false)
	{
		// The UI flag passes down: a child of an object with a RectTransform is made UI too, so
		// everything under a canvas is. That is why Select can cast Content's transform to
		// RectTransform.
		var go = new GameObject(name, ui || (parent != null && parent.transform is RectTransform));
		// False keeps the local values, so positions set later with At are relative to the parent.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	private static GameObject Hidden(string name, GameObject parent)
	{
		GameObject go = Go(name, parent);
		// A hidden object and all its children are inactive in the hierarchy until it is shown, so
		// OnScreen and Show skip them.
		go.SetActive(false);
		return go;
	}

	private static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	private static Text Label(GameObject parent, string name, string text = null)
	{
		Text t = Add<Text>(Go(name, parent));
		// With no text given, the label stays null, which Show leaves out.
		t.text = text;
		return t;
	}

	private static Button Btn(GameObject parent, string name, UnityAction onClick)
	{
		Button b = Add<Button>(Go(name, parent));
		b.onClick.AddListener(onClick);
		return b;
	}

	private static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		// Returning go lets an object be built and placed in one expression.
		return go;
	}

	public static void Register()
	{
		// Main calls Register before loading "init": each scene is built by name through these
		// methods, and the prefabs are registered once.
		PlayerLoop.RegisterScene("init", Init);
		PlayerLoop.RegisterScene("top", Top);
		PlayerLoop.RegisterScene("select", Select);
		PlayerLoop.RegisterScene("game", Game);
		Prefabs();
	}

	//	init: the launch and the managers that stay across scenes

	private static void Init()
	{
		Add<Init>(Go("Init"));
		Add<FadeManager>(Go("FadeManager"));
		Add<SaveManager>(Go("SaveManager"));
		GameObject sound = Go("SoundManager");
		// A straight curve from (0, 0) to (1, 1).
		Add<SoundManager>(sound).BgmCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		// Show finds the music sources by the path "SoundManager/bgm".
		GameObject bgm = Go("bgm", sound), se = Go("se", sound);
		// One AudioSource per enum value, so the i-th source on bgm stands for the i-th Bgm value;
		// Show turns a source's index back into that value.
		foreach (var _ in Enum.GetValues(typeof(SoundManager.Bgm))) Add<AudioSource>(bgm);
		foreach (var _ in Enum.GetValues(typeof(SoundManager.Se))) Add<AudioSource>(se);
		Add<GoogleAnalyticsV4>(Go("GoogleAnalyticsV4"));
		Add<NendAdInterstitial>(Go("NendAdInterstitial"));
		Add<ParsePushReceiver>(Go("ParsePushReceiver"));
		Add<AdtechStudio>(Go("AdtechStudio"));
	}

	//	top: the title

	private static void Top()
	{
		Top top = Add<Top>(Go("Top"));
		GameObject canvas = Go("Canvas", null, true);
		// Setting sits on the canvas itself, and both sound buttons call the same OnTouchSound.
		Setting setting = Add<Setting>(canvas);
		setting.SoundOn = Btn(canvas, "SoundOn", setting.OnTouchSound).gameObject;
		setting.SoundOff = Btn(canvas, "SoundOff", setting.OnTouchSound).gameObject;
		Btn(canvas, "Review", top.OnOpenReview);
		Btn(canvas, "OpenAll", top.OnOpenAllStage);
	}

	//	select: the stage select

	private static void Select()
	{
		Add<UIManager>(Go("Manager"));
		GameObject select = Go("Select");
		// SelectScene, SelectPopup and PopupUI share the one "Select" object.
		SelectScene scene = Add<SelectScene>(select);
		SelectPopup popup = Add<SelectPopup>(select);
		PopupUI popupUI = Add<PopupUI>(select);

		GameObject canvas = Go("Canvas", null, true);
		GameObject scroll = Go("Scroll", canvas);
		GameObject content = Go("Content", scroll);
		// The cast holds because Content sits under the UI canvas (see Go).
		Add<CustomScrollView>(scroll).content = (RectTransform)content.transform;
		scene.Content = content;
		Btn(canvas, "Back", scene.OnReturn);
		Btn(canvas, "Review", scene.OnReview);

		// The popup backdrop and the confirm box start hidden, and the box's Message, Yes and
		// Close with it.
		popupUI.Popup = Hidden("PopupBack", canvas);
		popup.UI = Hidden("Confirm", canvas);
		popup.TextMessage = Label(popup.UI, "Message");
		Btn(popup.UI, "Yes", popup.OnYes);
		Btn(popup.UI, "Close", popup.OnClose);
	}

	//	game: a stage

	private static void Game()
	{
		GameObject manager = Go("Manager");
		GameManager gameManager = Add<GameManager>(manager);
		Add<StageManager>(manager);
		Add<PanelManager>(manager);
		Add<TutorialManager>(manager);
		Add<UIManager>(manager);
		Add<AdstirManager>(manager);

		// The camera looks straight down on the board: screen up is +z, one cell is 80 pixels.
		GameObject rig = At(Go("CameraRig"), 6.5f, 10, 7);
		rig.transform.localRotation = Quaternion.Euler(90, 0, 0);
		// In the turned rig, local y is world z: the offset (0, -0.5, 0) puts the camera at world
		// (6.5, 10, 6.5), while Show prints the local (0.00, -0.50, 0.00).
		GameObject cameraObject = At(Go("Main Camera", rig), 0, -0.5f, 0);
		// The MainCamera tag lets Camera.main, which Show uses, find this camera.
		cameraObject.tag = "MainCamera";
		Camera camera = Add<Camera>(cameraObject);
		camera.orthographicSize = 6.75f;
		Add<CameraMove>(cameraObject);
		Add<CameraZoom>(cameraObject);
		Add<CameraShake>(cameraObject);

		GameObject stage = Go("stage");
		GameObject floor = Go("floor", stage);
		// Rows f0 onward, FLOOR_Y of them, each holding FLOOR_X cells; cell x of row y sits at
		// local (x, 0, y), so a row number is a z coordinate, the axis Show reads a board cell's Y
		// from.
		for (int y = 0; y < Define.FLOOR_Y; y++) {
			GameObject row = Go("f" + y, floor);
			for (int x = 0; x < Define.FLOOR_X; x++) {
				GameObject cell = At(Go("floor" + x, row), x, 0, y);
				Add<Floor>(cell).Upper = Go("Upper", cell);
			}
		}
		// Both start empty; Show lists the active children of stage/set as board pieces.
		Go("set", stage);
		Go("set_dummy", stage);
		GameObject arrows = Go("panel_arrow", stage);
		string[] names = { "up", "right", "down", "left" };
		for (int i = 0; i < names.Length; i++) {
			// Forward turned by i × 90° about up gives about (0, 0, 1), (1, 0, 0), (0, 0, -1) and
			// (-1, 0, 0), so with screen up being +z each arrow lies one unit from panel_arrow's
			// origin in its named direction, 0.5 up.
			Vector3 offset = Quaternion.AngleAxis(i * 90, Vector3.up) * Vector3.forward;
			GameObject arrow = At(Go(names[i], arrows), offset.x, 0.5f, offset.z);
			arrow.layer = LayerArrowPanel;
			Add<BoxCollider>(arrow).size = new Vector3(1, 0.1f, 1);
			Add<MeshRenderer>(arrow);
		}

		GameObject canvas = Go("Canvas", null, true);
		// Every game UI script sits on the canvas object itself; the objects they use are filled
		// in below.
		PopupUI popupUI = Add<PopupUI>(canvas);
		StartButton startButton = Add<StartButton>(canvas);
		Add<Share>(canvas);
		Failed failed = Add<Failed>(canvas);
		Clear clear = Add<Clear>(canvas);
		Loading loading = Add<Loading>(canvas);
		TutorialText tutorialText = Add<TutorialText>(canvas);
		Hint hint = Add<Hint>(canvas);
		HintVideo hintVideo = Add<HintVideo>(canvas);
		ScreenShot screenShot = Add<ScreenShot>(canvas);
		GimmickTutorial gimmick = Add<GimmickTutorial>(canvas);
		StageNo stageNo = Add<StageNo>(canvas);

		GameObject panels = Go("Panel", canvas);
		// One panel per Define.Panel value below Max, named Panel0, Panel1 and so on.
		for (int i = 0; i < (int)Define.Panel.Max; i++) {
			GameObject panel = Go("Panel" + i, panels);
			PartsPanel parts = Add<PartsPanel>(panel);
			GUIEvent events = Add<GUIEvent>(panel);
			// All seven events get a UnityEvent, though only pointer down, up and exit get
			// listeners here.
			events.eventBeginDrag = new UnityEvent();
			events.eventDrag = new UnityEvent();
			events.eventEndDrag = new UnityEvent();
			events.eventPointerEnter = new UnityEvent();
			events.eventPointerExit = new UnityEvent();
			events.eventPointerDown = new UnityEvent();
			events.eventPointerUp = new UnityEvent();
			events.eventPointerDown.AddListener(parts.OnTouchDown);
			events.eventPointerUp.AddListener(parts.OnTouchRelease);
			events.eventPointerExit.AddListener(parts.OnPointerExit);
			// Each panel also holds a num label, a mesh image and a hidden cursor image.
			Label(panel, "num");
			Add<Image>(Go("mesh", panel));
			Add<Image>(Hidden("cursor", panel));
		}

		GameObject menu = Go("Menu", canvas);
		// Start and Stop both call OnTap.
		startButton.ButtonStart = Btn(menu, "Start", startButton.OnTap).gameObject;
		startButton.ButtonStop = Btn(menu, "Stop", startButton.OnTap).gameObject;
		// Built by hand so the ResetButton script and its Button share one object.
		ResetButton reset = Add<ResetButton>(Go("Reset", menu));
		Add<Button>(reset.gameObject).onClick.AddListener(reset.OnTap);
		Btn(menu, "Back", gameManager.ReturnStageSelect);
		Btn(menu, "Hint", hintVideo.OnOpen);
		Btn(menu, "ScreenShot", screenShot.OnOpen);
		stageNo.TextStageNo = Label(menu, "StageNo");

		GameObject popups = Go("Popup", canvas);
		// Every popup below hangs hidden under Popup, so Press on any of its buttons reports "not
		// on the screen" until that popup's UI is shown.
		popupUI.Popup = Hidden("Back", popups);

		failed.UI = Hidden("Failed", popups);
		Btn(failed.UI, "Retry", failed.OnClose);

		clear.UI = Hidden("Clear", popups);
		clear.NextButton = Btn(clear.UI, "Next", clear.OnNext);
		Btn(clear.UI, "Retry", clear.OnClose);
		Btn(clear.UI, "Select", clear.OnStageSelect);
		Btn(clear.UI, "Twitter", clear.OnTwitter);
		Btn(clear.UI, "Line", clear.OnLine);
		Btn(clear.UI, "Instagram", clear.OnInstagram);
		// Dummy starts hidden inside Clear.
		clear.Dummy = Hidden("Dummy", clear.UI);

		loading.UI = Hidden("Loading", popups);
		loading.Bar = Add<Slider>(Go("Bar", loading.UI));
		loading.Play = Btn(loading.UI, "Play", loading.OnPlay);
		loading._Tips = Label(loading.UI, "Tips");

		tutorialText.Object = Hidden("Tutorial", popups);
		Label(tutorialText.Object, "Text");
		Hidden("cursor", tutorialText.Object);

		// The hint is given the game camera.
		hint.Camera = camera;
		hint.UI = Hidden("Hint", popups);
		hint.Image = Add<Image>(Go("Image", hint.UI));
		Btn(hint.UI, "Close", hint.OnClose);

		hintVideo.UI = Hidden("HintVideo", popups);
		hintVideo.TextMessage = Label(hintVideo.UI, "Message");
		hintVideo.ButtonVideo = Btn(hintVideo.UI, "Video", hintVideo.OnWatch);
		// ButtonShare is a plain holder for the three share buttons, not a Button.
		hintVideo.ButtonShare = Go("Share", hintVideo.UI);
		Btn(hintVideo.ButtonShare, "Twitter", hintVideo.OnTwitter);
		Btn(hintVideo.ButtonShare, "Line", hintVideo.OnLine);
		Btn(hintVideo.ButtonShare, "Instagram", hintVideo.OnInstagram);
		Btn(hintVideo.UI, "Close", hintVideo.OnClose);

		screenShot.UI = Hidden("ScreenShot", popups);
		screenShot.SS = Add<Image>(Go("Image", screenShot.UI));
		Btn(screenShot.UI, "Twitter", screenShot.OnTwitter);
		Btn(screenShot.UI, "Line", screenShot.OnLine);
		Btn(screenShot.UI, "Instagram", screenShot.OnInstagram);
		Btn(screenShot.UI, "Save", screenShot.OnSave);
		Btn(screenShot.UI, "Close", screenShot.OnClose);

		gimmick.UI = Hidden("Gimmick", popups);
		gimmick.ImageAnim = Add<Image>(Go("Image", gimmick.UI));
		gimmick.TextGimmick = Label(gimmick.UI, "Text");
		Btn(gimmick.UI, "Close", gimmick.OnClose);
	}

	//	Prefabs

	private static void Prefab(string path, Func<GameObject> build) { PlayerLoop.RegisterPrefab(path, build); }

	/// <summary>A board piece: a root with one child that shows its direction.</summary>
	private static void Piece(string path, string tag = "Untagged")
	{
		Prefab(path, () => {
			// The object is named after the last path part, so a path ending in "/arrow" gives
			// "arrow"; path is captured by the builder.
			GameObject go = Go(path.Substring(path.LastIndexOf('/') + 1));
			go.tag = tag;
			Go("dir", go);
			return go;
		});
	}

	private static void Prefabs()
	{
		// The art's own scripts: the warp turns, the conveyor's belt scrolls.
		Prefab(Define.PATH_PREFAB_WARP, () => {
			GameObject go = Go("warp");
			Add<RotateAnimation>(Go("dir", go)).Speed = 2;
			return go;
		});
		Prefab(Define.PATH_PREFAB_CONVEYOR, () => {
			GameObject go = Go("conveyor");
			GameObject dir = Go("dir", go);
			Add<MeshRenderer>(dir);
			Add<TextureAnimation>(dir);
			return go;
		});

		// These all become plain untagged pieces, each just a root and a dir child.
		foreach (string path in new[] {
			Define.PATH_PREFAB_START, Define.PATH_PREFAB_GOAL, Define.PATH_PREFAB_GOAL_STAMP, Define.PATH_PREFAB_ARROW,
			Define.PATH_PREFAB_TURN_RIGHT, Define.PATH_PREFAB_DONTPUT,
			Define.PATH_PREFAB_GHOST, Define.PATH_PREFAB_STAMP, Define.PATH_PREFAB_TRANSPARENT, Define.PATH_PREFAB_STAMP_GIMMICK,
			Define.PATH_EFT_KIRA }) {
			Piece(path);
		}

		Prefab(Define.PATH_PREFAB_FALL, () => {
			GameObject go = Go("fall");
			// The tag is the enum name FloorFall.
			go.tag = Define.Tag.FloorFall.ToString();
			Add<FloorFall>(go);
			return go;
		});

		Prefab(Define.PATH_PREFAB_SWITCH, () => {
			GameObject go = Go("switch");
			// The animated part sits two levels down, at switch/base/button.
			Add<Animator>(Go("button", Go("base", go))).Default("off", 1).State("IsOn", "on", 0.5f);
			return go;
		});

		Prefab(Define.PATH_EFT_CLEAR, () => {
			GameObject go = Go("mc_clear_eff");
			Add<Animator>(go).Default("play", 1);
			return go;
		});

		Prefab(Define.PATH_PREFAB_BOX, () => {
			GameObject box = Go("box");
			box.tag = Define.Tag.Cube.ToString();
			// The curve rises from 0 to 0.2 at the midpoint and falls back to 0 at the end.
			Add<Cube>(box).Curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 0.2f), new Keyframe(1, 0));
			Add<Animator>(box).Default("idle", 1)
				.State("IsGoal", "goal", 1).State("IsWarpIn", "warp_in", 0.5f)
				.State("IsWarpOut", "warp_out", 0.5f).State("IsStamp", "stamp", 0.7f);
			GameObject rot = Go("rot", box);
			GameObject mesh = Go("mesh", rot);
			Add<MeshRenderer>(mesh);
			// One mark a face: top, bottom, +x, -x, +z, -z; the bomb is on the +z face.
			Vector3[] faces = { Vector3.zero, new Vector3(180, 0, 0), new Vector3(0, 0, -90), new Vector3(0, 0, 90), new Vector3(90, 0, 0), new Vector3(-90, 0, 0) };
			// mark0 to mark5 follow the face order in the comment above, all hidden.
			for (int i = 0; i < faces.Length; i++) Hidden("mark" + i, mesh).transform.localRotation = Quaternion.Euler(faces[i]);
			// The bomb takes faces[4], the same rotation as mark4.
			Hidden("bomb", mesh).transform.localRotation = Quaternion.Euler(faces[4]);
			Hidden("mc_face_appearance", rot);
			return box;
		});

		// A flat collider on its own layer, registered under a literal path rather than a Define
		// constant.
		Prefab("Prefab/tap_dummy", () => {
			GameObject go = Go("tap_dummy");
			go.layer = LayerTapDummy;
			Add<BoxCollider>(go).size = new Vector3(1, 0.1f, 1);
			return go;
		});

		Prefab(Define.PATH_PREFAB_TUTORIAL_NAVI, () => Go("navi", null, true));

		Prefab("Prefab/UI/StageSelectButton", () => {
			GameObject go = Go("StageSelectButton", null, true);
			// Two hidden children, open and close, each a Button with a Text label.
			foreach (string state in new[] { "open", "close" }) {
				GameObject push = Hidden(state, go);
				Add<Button>(push);
				Label(push, "Text");
			}
			return go;
		});

		for (int i = 1; i <= 6; i++) {
			// i runs from 1 to 6: i = 1 gives "STAGE11～20", and i = 6 gives "STAGE61～70".
			string range = string.Format("STAGE{0}～{1}", i * 10 + 1, i * 10 + 10);
			// range is declared inside the loop, so each builder keeps its own text; the prefab
			// path takes i through the PATH_SELECT_LOCK_MSG format.
			Prefab(string.Format(Define.PATH_SELECT_LOCK_MSG, i), () => {
				GameObject go = Go("StageSelectLockMessage", null, true);
				Label(go, "Text", range + " LOCK");
				return go;
			});
		}
	}
}
