/*
 * Stand-in for the Unity engine, not the engine itself: scenes, input, screen, time, saved values,
 * the log, and a sound device that only writes what it plays to the log.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Application {

		public static string loadedLevelName;

		// Takes effect after the frame, from the start program's table of scenes.
		public static void LoadLevel(string name) {
			Engine.nextScene = name;
		}
	}

	public static class Input {

		internal static bool down;

		// Pixels, y from the bottom; it stays where the last click was.
		public static Vector3 mousePosition;

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && down;
		}
	}

	public static class Screen {

		public static int width {
			get { return 800; }
		}

		public static int height {
			get { return 600; }
		}
	}

	public static class Time {

		public static float deltaTime;
		public static float timeScale = 1f;
	}

	// Kept in a file, one key and value a line, written at each change, so that they last from one
	// start to the next.
	public static class PlayerPrefs {

		static string file;
		static Dictionary<string, string> values;

		static PlayerPrefs() {
			path = "PlayerPrefs.txt";
		}

		// Setting it reads the values kept in that file.
		public static string path {
			get { return file; }
			set {
				file = value;
				values = File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
		}

		public static int GetInt(string key) {
			return values.ContainsKey(key) ? int.Parse(values[key], CultureInfo.InvariantCulture) : 0;
		}

		public static float GetFloat(string key, float defaultValue = 0f) {
			return values.ContainsKey(key) ? float.Parse(values[key], CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			Save();
		}

		public static void SetFloat(string key, float value) {
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			Save();
		}

		public static void Save() {
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Debug {

		public static void Log(object message) {
			Engine.log.Add(message.ToString());
		}
	}

	public static class Resources {

		// There are no assets: a clip loaded by name is a blank placeholder.
		public static Object Load(string path) {
			return new AudioClip { name = path };
		}
	}

	public class AudioClip : Object {

		public string name;
	}

	public class AudioSource : Component {

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;

		public void Play() {
			playing = true;
			Debug.Log(string.Format(CultureInfo.InvariantCulture, "Sound {0} plays at volume {1:0.00}{2}", clip.name, volume, loop ? ", looped" : ""));
		}

		public void Stop() {
			if (playing) {
				Debug.Log("Sound " + clip.name + " stops");
			}
			playing = false;
		}
	}
}
