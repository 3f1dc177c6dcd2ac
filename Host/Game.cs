// The host: Unity's part for Jelly Jam, done in code. It builds each scene and prefab that the scripts load by name
// (Scenes.cs, Prefabs.cs), holds the level data, and plays frames of the UnityEngine stand-in from typed commands,
// printing the screen as text. Missing art and sound are blank placeholders named by their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static partial class Game
{
	// the page_logo scene's inspector settings
	public static int Lang;
	public static bool DebugMode;
	public static int Warp = -1;

	public static void Setup(string prefsFile)
	{
		PlayerPrefs.File = prefsFile;
		Resources.Fallback = path => path.StartsWith("Sounds/") ? (UnityEngine.Object)new AudioClip { name = path } : new Texture2D { name = path };
		RegisterPrefabs();
		Engine.BuildScene = name =>
		{
			Console.WriteLine("scene " + name);
			Scenes[name]();
		};
	}

	// page_logo holds the level data: another first scene gets it from one frame of page_logo
	public static void Start(string scene)
	{
		if (scene != "page_logo" && scene != "resetPlayersPrefs")
		{
			Engine.LoadNow("page_logo");
			Engine.Frame();
		}
		Engine.LoadNow(scene);
	}

	static readonly float UnitsPerPixel = 200f / Screen.height;

	public static void Execute(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string rest = line.Trim().Substring(words[0].Length).Trim();
		int n;
		float x, y;
		if (words[0] == "frames" && words.Length == 2 && int.TryParse(words[1], out n))
		{
			for (int i = 0; i < n; i++) Engine.Frame();
		}
		else if (words[0] == "mouse" && words.Length == 3 && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
		{
			Input.mousePosition = new Vector3(x, y, 0);
		}
		else if (words[0] == "over" && rest.Length > 0)
		{
			GameObject target = GameObject.Find(rest);
			if (target == null) { output.WriteLine("error: no active object " + rest); return; }
			Vector3 p = target.transform.position - Camera.main.transform.position;
			Input.mousePosition = new Vector3(p.x / UnitsPerPixel + Screen.width / 2, p.y / UnitsPerPixel + Screen.height / 2, 0);
		}
		else if (words[0] == "click" && words.Length == 1)
		{
			Input.leftButton = true;
			Engine.Frame();
			Input.leftButton = false;
			Engine.Frame();
		}
		else if (words[0] == "show" && words.Length == 1)
		{
			Show(output);
		}
		else output.WriteLine("error: unknown command " + line.Trim());
	}

	static void Show(TextWriter output)
	{
		output.WriteLine("scene " + Engine.SceneName);
		foreach (GameObject go in Engine.Objects)
		{
			if (!Engine.IsActive(go)) continue;
			if (go.renderer != null && go.renderer.enabled)
			{
				Texture t = go.renderer.material.mainTexture;
				output.WriteLine("object " + Engine.PathOf(go.transform) + " " + go.transform.position + " " + (t == null ? "-" : t.name));
			}
			if (go.guiText != null && go.guiText.enabled) output.WriteLine("label " + go.guiText.text);
		}
		foreach (string label in Engine.Labels) output.WriteLine("label " + label);
		foreach (string overlay in Engine.Overlays) output.WriteLine("overlay " + overlay);
		output.WriteLine("prefs" + string.Concat(PlayerPrefs.All.Select(kv => " " + kv.Key + "=" + kv.Value)));
	}

	// an object with a renderer showing a placeholder named like it, w by h units; clickable ones have a collider
	static GameObject Obj(string name, float x, float y, float z, float w, float h, bool clickable = false, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Renderer>().material.mainTexture = Resources.Load(name) as Texture;
		go.transform.localScale = new Vector3(w, h, 1);
		if (clickable) go.AddComponent<MeshCollider>().isTrigger = true;
		Place(go, x, y, z, parent);
		return go;
	}

	static GameObject Empty(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		Place(go, x, y, z, parent);
		return go;
	}

	static void Place(GameObject go, float x, float y, float z, GameObject parent)
	{
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
	}

	// the main camera, orthographic, half-height 100, with FadeCS (fading at that speed) and an AudioSource
	static GameObject MainCamera(bool withFadeCS = true, float fadingSpeed = 0)
	{
		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = new Vector3(0, 0, -500);
		cam.AddComponent<Camera>();
		if (withFadeCS)
		{
			FadeCS fade = cam.AddComponent<FadeCS>();
			fade.alpha = 1;
			fade.fadingSpeed = fadingSpeed;
			fade.texture = Resources.Load("fade") as Texture2D;
		}
		cam.AddComponent<AudioSource>();
		return cam;
	}

	static string L(string name) { return name + GameUtils.GetLangInitials(); }
}
