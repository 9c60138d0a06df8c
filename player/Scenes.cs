/*
 * The start program's table of scenes: what the Unity player would load from the scene files,
 * built in code with the objects that the scripts look up and their public fields wired. There is
 * no art: what the scripts don't read is left out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	public static readonly Dictionary<string, Action> table = new Dictionary<string, Action> {
		{ "Title", Title },
		{ "Config", () => { Common(0f, 1f, 0f, 0f); Manager<ConfigManager>(); } },
		{ "StageSelect", StageSelect },
		{ "Distance", () => { Common(0f, 1f, 0f, 0f); Manager<DistanceGameManager>(); Thrower(); } },
		{ "Endless", () => { Common(0f, 1f, 0f, 0f); Manager<EndlessGameManager>(); Target(); Thrower(); } },
		{ "Timelimit", () => { Common(0f, 1f, 0f, 0f); Manager<TimelimitGameManager>(); Target(); Thrower(); } },
		{ "Tutorial", () => Common(0f, 1f, 0f, 0f) },
	};

	static Scenes() {
		for (int i = 1; i <= 40; i++) {
			table.Add("STAGE" + i.ToString("D3"), () => { Common(0f, 1f, 0f, 0f); Manager<TargetGameManager>(); Target(); Thrower(); });
		}
	}

	// Each text that a manager's public fields name: where it stands and what it shows at first.
	static readonly Dictionary<string, (float x, float y, string text)> texts = new Dictionary<string, (float, float, string)> {
		{ "objGuiTextBGM", (0.3f, 0.77f, "BGM") },
		{ "objGuiTextSE", (0.3f, 0.57f, "SE") },
		{ "objGuiTextBGMNum", (0.9f, 0.77f, "") },
		{ "objGuiTextSENum", (0.9f, 0.57f, "") },
		{ "objGuiTextClear", (0.5f, 0.6f, "") },
		{ "objGuiTextStage", (0.05f, 0.95f, "") },
		{ "objguiTextScore", (0.05f, 0.95f, "") },
		{ "objguiTextHiscore", (0.05f, 0.88f, "") },
		{ "objguiTextCountDown", (0.5f, 0.5f, "") },
		{ "objguiTextTime", (0.5f, 0.95f, "") },
	};

	static GameObject Obj(string name, float x, float y, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Text(string name, float x, float y, string text) {
		GameObject o = Obj(name, x, y, 0f);
		o.AddComponent<GUIText>().text = text;
		return o;
	}

	// The main camera, turned down by the pitch, and the FadeManager that every scene has.
	static void Common(float x, float y, float z, float pitch) {
		GameObject camera = Obj("Main Camera", x, y, z);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.Rotate(pitch, 0f, 0f);
		Obj("FadeManager", 0f, 0f, 0f).AddComponent<FadeManager>();
	}

	// The scene's manager, with a GUIText object for each text that it names.
	static T Manager<T>() where T : MonoBehaviour, new() {
		T manager = Obj(typeof(T).Name, 0f, 0f, 0f).AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields()) {
			if (texts.TryGetValue(f.Name, out var t)) {
				f.SetValue(manager, Text(f.Name, t.x, t.y, t.text));
			}
		}
		return manager;
	}

	static void Title() {
		Common(0f, 1f, 0f, 0f);
		GameObject ja = Text("DescJapanese", 0.5f, 0.15f, "");
		ja.AddComponent<DescJapanese>();
		GameObject en = Text("DescEnglish", 0.5f, 0.08f, "");
		en.AddComponent<DescEnglish>();
		Button<TutorialButton>("Tutorial", 0, ja, en);
		Button<TargetButton>("Target", 1, ja, en);
		Button<DistanceButton>("Distance", 2, ja, en);
		Button<EndlessButton>("Endless", 3, ja, en);
		Button<TimelimitButton>("Timelimit", 4, ja, en);
		Button<ConfigButton>("Config", 5, ja, en);
	}

	// The k-th of six buttons in a row across the middle; its Start gives it its size.
	static void Button<T>(string name, int k, GameObject ja, GameObject en) where T : MonoBehaviour, new() {
		GameObject o = Obj(name, 0.1f + 0.16f * k, 0.5f, 0f);
		o.AddComponent<GUITexture>().pixelInset = new Rect(-50f, -30f, 0f, 0f);
		T button = o.AddComponent<T>();
		typeof(T).GetField("objDescJapanese").SetValue(button, ja);
		typeof(T).GetField("objDescEnglish").SetValue(button, en);
	}

	// The camera looks down on the grid of stages that StageSelectManager lays out.
	static void StageSelect() {
		Common(26f, 75f, -35f, 90f);
		GameObject stage = new GameObject("Stage");
		stage.AddComponent<BoxCollider>().size = new Vector3(10f, 1f, 8f);
		stage.AddComponent<StageSelecter>();
		Child(stage, "Text", 2f).AddComponent<TextMesh>();
		Child(stage, "FlyingDisc", 0f);
		Child(stage, "Clear", -2f).AddComponent<TextMesh>().text = "CLEAR";
		GameObject manager = Text("StageSelectManager", 0.5f, 0.95f, "");
		manager.AddComponent<StageSelectManager>().stage = Engine.Prefab(stage);
	}

	static GameObject Child(GameObject parent, string name, float z) {
		GameObject o = Obj(name, 0f, 1f, z);
		o.transform.parent = parent.transform;
		return o;
	}

	// A target in front of the thrower, where a well-aimed throw reaches it.
	static void Target() {
		GameObject target = Obj("Target", 0f, 1.5f, 8f);
		target.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 1f);
		target.AddComponent<TargetCollisionManager>();
	}

	// FlyingDiscCreater with the disc it throws, standing just in front of the camera.
	static void Thrower() {
		GameObject disc = Obj("FlyingDisc", 0f, 1f, 1f);
		disc.tag = "FlyingDisc";
		disc.AddComponent<Rigidbody>();
		disc.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.1f, 0.3f);
		disc.AddComponent<FlyingDisc>();
		Obj("FlyingDiscCreater", 0f, 0f, 0f).AddComponent<FlyingDiscCreater>().flyingDisc = Engine.Prefab(disc).transform;
	}
}
