/*
 * The start program: does the Unity player's part for the game's scripts on the stand-in engine in
 * stubs/UnityEngine. It builds the scene "Title", then reads commands from standard input, one a
 * line, until the input ends:
 *   click X Y   a press and release at pixel X, Y (y from the bottom) in one frame, then one
 *               frame more, so that what the click changed is on the screen
 *   wait S      S seconds of frames with no input
 * After each it prints what the screen shows and the log lines since the command before.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program {

	public static void Main() {
		Console.OutputEncoding = Encoding.UTF8;
		Begin();
		Console.Write(Readout());
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.Write(Command(line));
		}
	}

	// Loads the title screen and runs its first frame.
	public static void Begin() {
		Engine.log.Clear();
		Engine.Start(Scenes.table, "Title");
		Engine.Frame(null);
	}

	// Carries out one command and gives the readout after it.
	public static string Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
		if (numbers.Any(float.IsNaN) || !(words.Length == 3 && words[0] == "click" || words.Length == 2 && words[0] == "wait")) {
			return "Commands: click X Y, wait S\n";
		}
		if (words[0] == "click") {
			Engine.Frame(new Vector3(numbers[0], numbers[1], 0f));
			Engine.Frame(null);
		}
		else {
			for (int i = 0; i < Math.Round(numbers[0] / Engine.step); i++) {
				Engine.Frame(null);
			}
		}
		return Readout();
	}

	// Rectangles are shown as x and y ranges in pixels, y from the bottom, as a click takes them.
	static string Range(Rect r) {
		return Format("x {0:0}-{1:0} y {2:0}-{3:0}", r.x, r.x + r.width, r.y, r.y + r.height);
	}

	static string Format(string format, params object[] args) {
		return string.Format(CultureInfo.InvariantCulture, format, args);
	}

	static string Readout() {
		var s = new StringBuilder("== " + Application.loadedLevelName + "\n");
		Camera camera = Camera.main;
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			GUIText text = o.GetComponent<GUIText>();
			if (text != null && text.text != "") {
				s.AppendLine(Format("text \"{0}\" at {1:0},{2:0}", text.text.Replace("\n", " "), o.transform.position.x * Screen.width, o.transform.position.y * Screen.height));
			}
			GUITexture texture = o.GetComponent<GUITexture>();
			if (texture != null) {
				s.AppendLine(Format("texture {0} {1} colour {2:0.0},{3:0.0},{4:0.0}", o.name, Range(texture.GetScreenRect()), texture.color.r, texture.color.g, texture.color.b));
			}
			Vector3 p = camera == null ? new Vector3() : camera.WorldToScreenPoint(o.transform.position);
			TextMesh mesh = o.GetComponent<TextMesh>();
			if (mesh != null) {
				s.AppendLine(Format("mesh \"{0}\" at {1:0},{2:0}", mesh.text, p.x, p.y));
			}
			BoxCollider box = o.GetComponent<BoxCollider>();
			if (box != null && box.enabled) {
				s.AppendLine(Format("box {0} at {1:0},{2:0}", o.name, p.x, p.y));
			}
		}
		foreach (var c in GUI.drawn) {
			var r = new Rect(c.rect.x, Screen.height - c.rect.y - c.rect.height, c.rect.width, c.rect.height);
			s.AppendLine(c.kind == "button" ? Format("button \"{0}\" {1}", c.label.Replace("\n", " "), Range(r))
				: c.kind == "slider" ? Format("slider {0:0.00} {1}", c.value, Range(r))
				: Format("fade alpha {0:0.00}", c.value));
		}
		Engine.log.ForEach(l => s.AppendLine("> " + l));
		Engine.log.Clear();
		return s.ToString();
	}
}
