using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// game_manager keeps its state in statics, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Runs the scenes that the example builds, as the game joins them.
static class Play {
	const float Step = 1f / 30f;

	static Play() {
		Scenes.Register();
	}

	// The title scene, with no save and the progress reset by date_manager.Del_dates.
	public static void Title() {
		new GameObject("reset").AddComponent<date_manager>().gameObject.SendMessage("Del_dates");
		game_manager.sound_mute = false;
		game_manager.skill_manage = 0;
		game_manager.player_skill2[1] = game_manager.player_skill3[1] = game_manager.player_skill4[1] = 0;
		game_manager.player_skill5[1] = game_manager.player_skill6[1] = 0;
		Load("menu");
	}

	// A run in the game scene, past the guide.
	public static void Run() {
		Title();
		game_manager.game_state = 1;
		Load("main");
	}

	public static void Load(string level) {
		Application.LoadLevel(level);
		Wait(Step * 2);
	}

	public static void Wait(float seconds) {
		for (float t = 0f; t < seconds; t += Step) {
			Engine.Frame(Step);
		}
	}

	// A tap or message to the object at path, then one frame.
	public static void Send(string path, string message, object value = null) {
		GameObject.Find(path).SendMessage(message, value);
		Engine.Frame(Step);
	}

	// A contact that physics would report to target.
	public static void Touch(Component target, string message, string other) {
		target.gameObject.SendMessage(message, Engine.Contact(message, GameObject.Find(other)));
	}

	// The player runs onto the road segment that the road counts as count.
	public static void Pass(int count) {
		game_manager.back_create_times = count - 1;
		Touch(GameObject.Find("back").transform, "OnTriggerEnter2D", "uchan");
		Wait(0.05f);
	}

	public static enemy Monster(string name = "Slime") {
		return ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("monsters/" + name))).GetComponent<enemy>();
	}

	// One of bullet_active's three bullets, fired.
	public static GameObject Shot(int i) {
		bullet_active shots = GameObject.Find("uchan").GetComponent<bullet_active>();
		return (GameObject)UnityEngine.Object.Instantiate(new[] { shots.bullet, shots.bullet2, shots.bullet3 }[i]);
	}

	public static string Text(string path) {
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	public static string Sprite(string path) {
		return GameObject.Find(path).GetComponent<Image>().sprite.name;
	}

	public static bool Shown(string path) {
		return GameObject.Find(path) != null;
	}

	public static int Count(string name) {
		return Engine.Active().Count(go => go.name == name);
	}

	public static string Music() {
		AudioSource bgm = SoundManager.Instance.BGMsource;
		return bgm.isPlaying ? bgm.clip.name : null;
	}

	// What the engine and the stand-ins print while action runs.
	public static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
