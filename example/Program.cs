// The host's part of the Unity player for the guitar tuner: builds each scene in code, with blank
// placeholders for art and sound, starts at the first scene, takes typed commands (one a line) and
// prints what the screen shows and plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {
	static readonly string[] optionsButtons = { "Standard", "DropD", "HalfStepDown", "Go" };

	public static void Main() {
		Console.WriteLine(Launch());
		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
			Console.WriteLine(Command(line));
	}

	// Registers the scenes by the names the scripts load and opens the first one.
	public static string Launch() {
		Application.levels["GuitarStandard"] = () => TuningScene(typeof(GuitarStandardTuning));
		Application.levels["GuitarDropD"] = () => TuningScene(typeof(GuitarDropD));
		Application.levels["GuitarHalfStepDown"] = () => TuningScene(typeof(GuitarHalfStepDown));
		Application.levels["Options"] = OptionsScene;
		Application.isQuitting = false;
		Application.LoadLevel("GuitarStandard");
		return Run(1);
	}

	// Carries out one typed line and returns what the screen then shows, or a one-line error.
	public static string Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float x, y, seconds;
		OptionsScript options = Object.FindObjectOfType<OptionsScript>();
		if (words.Length == 3 && words[0] == "tap" && Number(words[1], out x) && Number(words[2], out y)) {
			Input.tap = new Vector2(x, y);
			return Run(1);
		}
		if (words.Length == 2 && words[0] == "key" && words[1] == "escape") {
			Input.keyDown = KeyCode.Escape;
			return Run(1);
		}
		if (words.Length == 2 && words[0] == "press" && options != null && optionsButtons.Contains(words[1])) {
			// As the Options screen's button calls it from its onClick.
			typeof(OptionsScript).GetMethod(words[1]).Invoke(options, null);
			return Run(1);
		}
		if (words.Length == 2 && words[0] == "wait" && Number(words[1], out seconds) && seconds >= 0)
			return Run((int)Math.Round(seconds / Time.deltaTime));
		return "error: can't read '" + line + "' here; try tap X Y, key escape, press NAME on Options, wait SECONDS";
	}

	static bool Number(string word, out float value) {
		return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// Runs that many frames, and one more after each that loads a level, so that the new scene has
	// started, until the scripts quit. Returns what the screen then shows and plays.
	static string Run(int frames) {
		for (int i = 0; i < frames && !Application.isQuitting; i++)
			while (Application.Frame() && !Application.isQuitting) {
			}
		if (Application.isQuitting)
			return "quit";
		List<string> shown = new List<string> { "scene " + Application.loadedLevelName };
		foreach (AudioSource audio in Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
			shown.Add("plays " + audio.clip.name + (audio.loop ? " looping" : " once"));
		foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.color.a > 0))
			shown.Add("sprite " + sprite.gameObject.name + " alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (Image image in Object.FindObjectsOfType<Image>())
			shown.Add("image " + image.gameObject.name + " " + image.sprite.name);
		foreach (NewResize background in Object.FindObjectsOfType<NewResize>())
			shown.Add(string.Format(CultureInfo.InvariantCulture, "background scale {0:0.000} x {1:0.000}", background.transform.localScale.x, background.transform.localScale.y));
		return string.Join(Environment.NewLine, shown);
	}

	// A tuning screen: camera, background, the six string highlights (all but the first cleared by
	// SetAlpha) and the tuning script with its art, its clips and its highlights.
	static void TuningScene(Type script) {
		new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 5;
		AddSprite("background").gameObject.AddComponent<NewResize>();
		Component tuner = new GameObject(script.Name).AddComponent(script);
		foreach (FieldInfo field in script.GetFields()) {
			if (field.FieldType == typeof(Texture))
				field.SetValue(tuner, new Texture { name = field.Name });
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(tuner, new AudioClip { name = field.Name });
			if (field.FieldType == typeof(SpriteRenderer)) {
				SpriteRenderer highlight = AddSprite(field.Name);
				field.SetValue(tuner, highlight);
				if (field.Name != "bkg")
					highlight.gameObject.AddComponent<SetAlpha>().setAlpha = highlight;
			}
		}
	}

	static void OptionsScene() {
		OptionsScript options = new GameObject("Options").AddComponent<OptionsScript>();
		options.onImage = new Sprite { name = "on" };
		options.offImage = new Sprite { name = "off" };
		options.image1 = AddImage("Standard", options.offImage);
		options.image2 = AddImage("DropD", options.offImage);
		options.image3 = AddImage("HalfStepDown", options.offImage);
	}

	static SpriteRenderer AddSprite(string name) {
		return new GameObject(name).AddComponent<SpriteRenderer>();
	}

	static Image AddImage(string name, Sprite sprite) {
		Image image = new GameObject(name).AddComponent<Image>();
		image.sprite = sprite;
		return image;
	}
}
