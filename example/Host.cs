// Stands in for Unity's player and the game's scene: registers the assets (blank art), builds the
// title scene with just the objects that the scripts look up, runs frames, hands the player's
// pointer and button presses in, and shows what is on screen.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	private static readonly string[] Skies = { "01_Midday", "02_Evening", "04_Sunset", "03_Midnight", "05_Daybreak" };

	/// <summary>
	/// Loads the title scene and runs its first frame.
	/// </summary>
	public static void Load()
	{
		// Must come first: every new GameObject joins Engine.roots, so objects built before the
		// reset would be cleared away. Resources is not cleared, but Register replaces an asset by
		// its path.
		Engine.Reset();
		// Register detaches the prefab from the roots, so it is not found, listed by Look or hit
		// by a ray cast. Its scale (1, 6, 1) gives a ray-cast radius of 3, half the largest part.
		Resources.Register("Prefabs/Pole", Asset("Pole", 1.0f, 6.0f, typeof(SphereCollider)));
		Resources.Register("Prefabs/Player1Sphere", Asset("Player1Sphere", 1.0f, 1.0f, typeof(SphereCollider)));
		Resources.Register("Prefabs/Player2Sphere", Asset("Player2Sphere", 1.0f, 1.0f, typeof(SphereCollider)));
		Resources.Register("Images/volume-on", new Sprite { name = "volume-on" });
		Resources.Register("Images/volume-off", new Sprite { name = "volume-off" });
		foreach (string sky in Skies)
		{
			// Substring(3) drops the first three characters, so "01_Midday" is registered as
			// ".../CloudyCrown_01_Midday/CloudyCrown_Midday"; each entry needs that
			// three-character prefix.
			string name = "CloudyCrown_" + sky.Substring(3);
			Resources.Register("Materials/FarlandSkies/Skyboxes/CloudyCrown_" + sky + "/" + name, new Material { name = name });
		}
		// Look reads the sky's name, which would throw on the null that Reset leaves.
		RenderSettings.skybox = new Material { name = "Sky" };

		// Click finds this object by the name "Canvas", so it has to stay a root, active and named
		// so.
		GameObject canvas = Ui(null, "Canvas", 0.0f, 0.0f, typeof(CanvasController), typeof(CanvasScaler));
		GameObject screen = Ui(canvas, "Screen", 0.0f, 0.0f);
		GameObject panel = Ui(Ui(screen, "TitlePanel", 0.0f, 0.0f), "Panel", 0.0f, 660.0f);
		Ui(panel, "Text", 0.0f, 0.0f, typeof(Text));
		Ui(screen, "OnePlayerButton", 0.0f, 463.0f);
		Ui(screen, "TwoPlayerButton", 0.0f, 463.0f);
		Ui(screen, "StartButtonPlayer1", 1250.0f, 0.0f);
		Ui(screen, "StartButtonPlayer2", -1250.0f, 0.0f);
		Ui(screen, "StartButtonRandom", 1250.0f, 0.0f);
		Ui(screen, "StartReturnButton", 0.0f, -500.0f);
		GameObject result = Ui(screen, "ResultPanel", 0.0f, 0.0f);
		// Children of an inactive panel are inactive in the hierarchy: GameObject.Find, Look and
		// each frame's script calls pass over them until the panel is activated.
		result.SetActive(false);
		Ui(result, "Player1", 0.0f, 1250.0f);
		Ui(result, "Player2", 0.0f, 1250.0f);
		Ui(result, "ReturnButton", 0.0f, -2300.0f);
		GameObject battle = Ui(screen, "BattlePanel", 0.0f, 0.0f);
		Ui(battle, "HomeButton", 0.0f, 1500.0f);
		// The sprite is loaded from the resources registered above, so registering has to come
		// first.
		Ui(battle, "SoundButton", 0.0f, 1500.0f, typeof(Image)).GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/volume-on");
		Ui(battle, "HintButton", 0.0f, 1500.0f);
		Ui(battle, "UndoButton", 0.0f, 0.0f).SetActive(false);
		Ui(screen, "PlayerSign", 2000.0f, -910.0f, typeof(Image));

		GameObject scene = Add(null, "Scene", typeof(SceneController), typeof(AudioSource));
		SceneController controller = scene.GetComponent<SceneController>();
		// All six sound fields share the one AudioSource, whose Play does nothing.
		controller.sePut = controller.se2 = controller.seOK = controller.se4 = controller.seClear = controller.seCancel = scene.GetComponent<AudioSource>();
		// A scale of 2.8 gives a ray-cast radius of 1.4.
		Add(scene, "Player1Sphere", typeof(SphereCollider)).transform.localScale = new Vector3(2.8f, 2.8f, 2.8f);
		Add(scene, "Player2Sphere", typeof(SphereCollider)).transform.localScale = new Vector3(2.8f, 2.8f, 2.8f);
		GameObject hint = Add(scene, "HintSphere", typeof(MeshRenderer));
		hint.GetComponent<MeshRenderer>().material = new Material { name = "Hint" };
		hint.SetActive(false);
		Add(scene, "Cursor").SetActive(false);
		Add(scene, "Poles");
		Add(scene, "Player1Objects");
		Add(scene, "Player2Objects");
		GameObject checkSpheres = Add(scene, "CheckSpheres");
		checkSpheres.SetActive(false);
		for (int i = 0; i < 4; i++)
			Add(checkSpheres, "CheckSphere" + i);

		// Camera.main returns the first active camera in the tree, and ScreenPointToRay turns
		// screen (x, y) into world (x, z), looking straight down.
		Add(null, "Camera", typeof(Camera));
		Add(null, "Directional Light", typeof(LensFlare));
		// The first frame gives the active scripts their Awake and Start, then Update; scripts
		// under inactive objects are skipped until those objects are activated.
		Engine.Frame();
	}

	private static GameObject Asset(string name, float width, float height, params Type[] components)
	{
		GameObject asset = new GameObject(name, components);
		asset.transform.localScale = new Vector3(width, height, width);
		return asset;
	}

	/// <summary>
	/// With worldPositionStays false, the child keeps its zero local position, so its world
	/// position is the parent's.
	/// </summary>
	private static GameObject Add(GameObject parent, string name, params Type[] components)
	{
		GameObject obj = new GameObject(name, components);
		if (parent != null)
			obj.transform.SetParent(parent.transform, false);
		return obj;
	}

	/// <summary>
	/// RectTransform is added to the types so that the GameObject constructor makes it the
	/// transform. Only anchoredPosition is set, so the object's world position stays its parent's.
	/// </summary>
	private static GameObject Ui(GameObject parent, string name, float x, float y, params Type[] components)
	{
		List<Type> types = new List<Type>(components) { typeof(RectTransform) };
		GameObject obj = Add(parent, name, types.ToArray());
		obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
		return obj;
	}

	/// <summary>
	/// Presses the button with this id, as the scene's buttons call OnClick, and runs a frame.
	/// </summary>
	public static void Click(int id)
	{
		GameObject.Find("Canvas").GetComponent<CanvasController>().OnClick(id);
		Engine.Frame();
	}

	/// <summary>
	/// Puts the pointer at screen point (x, y), held or not, and runs a frame.
	/// </summary>
	public static void Pointer(float x, float y, bool held)
	{
		// InputUtil compares the button with the previous frame, so each call is one step: a press
		// and then a release at the same point reads Beganed, then Ended.
		Input.mousePosition = new Vector3(x, y, 0.0f);
		Input.held = held;
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		// At 1/60 s a frame, 2.0 seconds round to 120 frames, and anything under half a frame runs
		// none.
		int frames = (int)Math.Round(seconds / Time.deltaTime);
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Each active object with its place, its turn, and its text, sprite or colour, then the sky's name.
	/// </summary>
	public static string Look()
	{
		StringBuilder screen = new StringBuilder();
		// Objects lists parents before children, so the lines follow the tree. An inactive object
		// is left out, and so is everything under it.
		foreach (Transform t in Engine.Objects())
		{
			if (!t.gameObject.activeInHierarchy)
				continue;
			string path = t.name;
			for (Transform p = t.parent; p != null; p = p.parent)
				path = p.name + "/" + path;
			// UI objects show their anchored position, and the others show their world position.
			screen.Append(path + " " + (t is RectTransform rect ? rect.anchoredPosition.ToString() : t.position.ToString()));
			Vector3 turn = t.localEulerAngles;
			if (turn.x != 0.0f || turn.y != 0.0f || turn.z != 0.0f)
				screen.Append(" turned " + turn);
			Text text = t.GetComponent<Text>();
			if (text != null)
				screen.Append(" \"" + text.text + "\"");
			Image image = t.GetComponent<Image>();
			if (image != null)
				screen.Append(" " + (image.sprite != null ? image.sprite.name + " " : string.Empty) + image.color);
			screen.AppendLine();
		}
		// No line break follows the sky line.
		return screen.Append("sky: " + RenderSettings.skybox.name).ToString();
	}
}
