// Plays the engine's part for the game: builds the scenes, runs frames and passes on taps and
// contacts read from standard input, one line each; after each line it prints the screen.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program {
	const float Step = 1f / 30f;

	static void Main() {
		Scenes.Register();
		Application.LoadLevel("menu");
		Engine.Frame(Step);
		Engine.Frame(Step);
		Print();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				continue;
			}
			if (words[0] == "wait" && words.Length > 1) {
				for (float t = 0f, end = float.Parse(words[1]); t < end; t += Step) {
					Engine.Frame(Step);
				}
			} else {
				Send(words);
				Engine.Frame(Step);
			}
			Print();
		}
	}

	// PATH MESSAGE [VALUE]: VALUE is an int, or the path of the other object of a contact.
	static void Send(string[] words) {
		GameObject target = GameObject.Find(words[0]);
		if (target == null || words.Length < 2) {
			Console.WriteLine("no active object at " + words[0] + ", or no message");
			return;
		}
		object value = null;
		if (words.Length > 2) {
			if (int.TryParse(words[2], out int number)) {
				value = number;
			} else {
				GameObject other = GameObject.Find(words[2]);
				if (other == null) {
					Console.WriteLine("no active object at " + words[2]);
					return;
				}
				value = Engine.Contact(words[1], other);
			}
		}
		try {
			target.SendMessage(words[1], value);
		} catch (Exception e) {
			Console.WriteLine(e);
		}
	}

	static void Print() {
		Console.WriteLine("----");
		foreach (GameObject go in Engine.Active()) {
			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			if (text != null) {
				Console.WriteLine(Path(go) + ": " + text.text);
			}
			if (image != null) {
				Console.WriteLine(Path(go) + " [" + (image.sprite == null ? "" : image.sprite.name) + "]");
			}
			AudioSource music = go.GetComponent<AudioSource>();
			if (music != null && music.isPlaying) {
				Console.WriteLine(Path(go) + " plays " + music.clip.name);
			}
		}
	}

	static string Path(GameObject go) {
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}
}
