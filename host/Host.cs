// The host: plays Unity's part. It lays out the blank prefabs and the objects each scene would hold, loads Menu,
// then runs frames and feeds the pad from the commands it reads, one a line.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// The loop ends at end of input or once a command quits the game.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	/// <summary>
	/// Reset comes first because the tests call Start once each and Engine's lists are static.
	/// Prefabs are kept out of Engine.Objects, so only their instantiated copies get Awake, Start
	/// and Update.
	/// </summary>
	public static void Start()
	{
		Engine.Reset();
		Engine.Prefab("Prefabs/GameManager", typeof(GameManager));
		Engine.Prefab("Prefabs/ControlsManager", typeof(PlayerControls), typeof(ControlsManager));
		Engine.Prefab("Prefabs/CameraController", typeof(Camera), typeof(CameraController));
		Engine.Prefab("Prefabs/NodeManager", typeof(NodeManager));
		// Instantiate copies public fields, so every copy keeps this width.
		foreach (string icon in new[] { "ScaredIcon", "HappyIcon", "SadIcon", "AngryIcon", "NormalPlayerBody", "StretchPlayerBody" })
			Engine.Prefab("Prefabs/Moods/" + icon, typeof(UIButton)).GetComponent<UIButton>().width = 2.5f;
		// Builders run at load inside Engine.Batch, so Awake follows the whole build. Level_01
		// leads to Level_02, and Level_02 leads to Menu.
		Engine.Scene("Menu", Menu);
		Engine.Scene("Level_01", () => Level("Level_01", "Level_02"));
		Engine.Scene("Level_02", () => Level("Level_02", "Menu"));
		Application.LoadLevelAdditive("Menu");
		Engine.Frame();
	}

	/// <summary>
	/// Empty entries are dropped, so extra spaces are harmless and a blank line does nothing.
	/// </summary>
	public static void Run(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.Length == 0 ? "" : word[0])
		{
			case "wait":
				// There are sixty frames a second, rounded: "wait 0.5" runs 30 frames, and "wait
				// 0.02" runs 1 frame because 1.2 rounds down.
				for (int i = (int)Math.Round(float.Parse(word[1]) * 60); i > 0 && !Engine.HasQuit; --i) Engine.Frame();
				break;
			// GetButtonDown compares this frame with the last, so the press shows in one frame
			// only. The release frame lets the next press count.
			case "press":
				Engine.SetInput(word[1], 1f);
				Engine.Frame();
				Engine.SetInput(word[1], 0f);
				Engine.Frame();
				break;
			// No frame runs here. A button reads as down only in the next frame, while an axis
			// reads this value every frame until release.
			case "hold":
				Engine.SetInput(word[1], word.Length > 2 ? float.Parse(word[2]) : 1f);
				break;
			case "release":
				Engine.SetInput(word[1], 0f);
				break;
			// Find sees only active objects. The optional argument goes as a string, so only a
			// one-parameter method that accepts it receives it; with no argument, only
			// parameterless methods do.
			case "send":
				GameObject target = GameObject.Find(word[1]);
				if (target == null) Console.WriteLine("No active object " + word[1]);
				else target.SendMessage(word[2], word.Length > 3 ? word[3] : null);
				break;
			case "show":
				Show(word[1]);
				break;
			case "":
				break;
			default:
				Console.WriteLine("Commands: wait S, press NAME, hold NAME [VALUE], release NAME, send OBJECT METHOD [ARG], show OBJECT");
				break;
		}
	}

	static void Show(string name)
	{
		// Unlike send, this also finds inactive objects.
		GameObject go = Engine.Objects.Find(g => g.name == name);
		if (go == null) { Console.WriteLine("No object " + name); return; }
		Transform t = go.transform;
		Console.Write("{0}: active {1}, position {2}, scale {3}, children:", name, go.activeSelf, t.position, t.localScale);
		for (int i = 0; i < t.childCount; ++i) Console.Write(" " + t.GetChild(i).name + (t.GetChild(i).gameObject.activeSelf ? "" : "(inactive)"));
		Console.WriteLine();
		// Properties come from the component's own type only, which leaves out those that
		// Component declares.
		foreach (Component c in go.GetComponents<Component>())
		{
			Console.Write("  " + c.GetType().Name + ":");
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				Console.Write(" {0}={1}", f.Name, Text(f.GetValue(c)));
			foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				Console.Write(" {0}={1}", p.Name, Text(p.GetValue(c)));
			Console.WriteLine();
		}
	}

	/// <summary>
	/// Strings are IEnumerable too but print whole, and null prints as empty.
	/// </summary>
	static string Text(object value)
	{
		IEnumerable list = value as IEnumerable;
		return list == null || value is string ? "" + value : "[" + string.Join(", ", list.Cast<object>()) + "]";
	}

	/// <summary>
	/// The parent is set first because its setter keeps the world position, so the local position
	/// set next is relative to the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Add<T>(string name, GameObject parent) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Each button names the MenuController method of the same name, and Up and Down step through
	/// the buttons in this order.
	/// </summary>
	static void Menu()
	{
		GameObject root = new GameObject("Menu");
		MenuController menu = Add<MenuController>("MenuController", root);
		menu.nav = Add<MenuNavigation>("MenuNavigation", root);
		string[] entries = { "Play", "Controls", "Credits", "Quit" };
		menu.nav.buttons = new UIButton[entries.Length];
		for (int i = 0; i < entries.Length; ++i)
		{
			UIButton entry = menu.nav.buttons[i] = Add<UIButton>(entries[i], root);
			entry.scriptWithMethodToInvoke = menu;
			entry.methodToInvoke = entries[i];
		}
		menu.panelManager = Add<UIPanelManager>("Panels", root);
		foreach (string panel in new[] { "TitleScreen", "Controls_Panel", "Credits_Panel" })
			Make(panel, menu.panelManager.gameObject).SetActive(false);
		menu.logo = Add<ManualSprite>("Logo", root);
		menu.logoText = Add<SpriteText>("LogoText", root);
		menu.aButton = Add<UIButton>("AButton", root);
		menu.bButton = Add<UIButton>("BButton", root);
	}

	/// <summary>
	/// The root bears the scene's name so that LoadAndDelete can destroy the level. The underscored
	/// names are the ones FindOrCreate looks for.
	/// </summary>
	static void Level(string name, string next)
	{
		GameObject root = new GameObject(name);
		Add<NodeManager>("_NodeManager", root);
		// The camera sits 26 units above Room1, which is at the origin.
		GameObject eye = Make("_CameraController", root, 0f, 26f, 0f);
		eye.AddComponent<Camera>();
		CameraController camera = eye.AddComponent<CameraController>();
		// Room2 is 10 along x from Room1, and Room3 is 10 along z from Room2.
		float[,] rooms = { { 0f, 0f }, { 10f, 0f }, { 10f, 10f } };
		for (int i = 0; i < 3; ++i)
		{
			Node node = Make("Room" + (i + 1), root, rooms[i, 0], 0f, rooms[i, 1]).AddComponent<Node>();
			// Each door object is named after its DoorSide and stored at that side's index.
			for (int side = 0; side < 4; ++side)
				node.doors[side] = Make(((Node.DoorSide)side).ToString(), node.gameObject);
			if (i == 0) camera.CurrentNode = node.gameObject;
		}

		LevelUIController ui = Add<LevelUIController>("LevelUI", root);
		ui.startingMood = GameManager.PlayerMood.Happy;
		ui.moodSlider = Slider("MoodMenu", "MoodBG", UISlidingMenu.SlidingDirection.Right, ui.gameObject);
		ui.playerSlider = Slider("BodyMenu", "BodyBG", UISlidingMenu.SlidingDirection.Left, ui.gameObject);
		ui.currentMood = Add<ManualSprite>("CurrentMood", ui.gameObject);
		ui.cameraText = Add<SpriteText>("CameraText", ui.gameObject);
		ui.cameraTextBG = Add<ManualSprite>("CameraTextBG", ui.gameObject);
		ui.sPlayer = Add<SimulatePlayerBody>("Player", root);

		// nodesIndex 1 points at Room2 in the list.
		UnlockDoor doorSwitch = Add<UnlockDoor>("DoorSwitch", root);
		doorSwitch.node = "Room1";
		doorSwitch.doorSide = Node.DoorSide.East;
		doorSwitch.nodes.AddRange(new[] { "Room1", "Room2" });
		doorSwitch.nodesIndex = 1;
		Add<LoadNextLevel>("Exit", root).levelToLoad = next;
		Add<Renderer>("Ghost", root).gameObject.AddComponent<Visible>();
		blockmove block = Add<blockmove>("Block", root);
		block.length = 10f;
		block.speed = 5f;
		block.moveOnX = true;
	}

	static UISlidingMenu Slider(string name, string background, UISlidingMenu.SlidingDirection direction, GameObject parent)
	{
		UISlidingMenu slider = Add<UISlidingMenu>(name, parent);
		slider.direction = direction;
		slider.menuBG = Add<ManualSprite>(background, slider.gameObject);
		return slider;
	}
}
