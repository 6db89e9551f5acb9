using UnityEngine;

/// <summary>
/// Plays the music and the effects. The scene's instance is kept across scene loads, and its
/// SoundVolume follows the mute buttons through game_manager.sound_mute.
/// </summary>
public class SoundManager : MonoBehaviour {

	static SoundManager instance;

	//BGM 0 走行 1 ゲームオーバー 2 タイトル・ガイド 3 ショップ 4 クリア
	public AudioClip[] BGM;
	//SE 0,1 ヒット 2 撃破 3 レベルアップ 5 取得 6 購入・スキル 7 宝箱 8 購入不可 9 発射 10 雷
	public AudioClip[] SE;
	public AudioSource BGMsource;
	public AudioSource SEsource;
	public SoundVolume volume = new SoundVolume();

	public static SoundManager Instance {
		get {
			if (instance == null) {
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				DontDestroyOnLoad(instance.gameObject);
			}
			return instance;
		}
	}

	void Start () {
		// A title scene loaded again brings its own manager; the kept one stays.
		if (Instance != this) {
			Destroy(gameObject);
		}
	}

	void Update () {
		Set_volume();
	}

	void Set_volume() {
		volume.Mute = game_manager.sound_mute;
		BGMsource.mute = volume.Mute;
		BGMsource.volume = volume.BGM;
		SEsource.mute = volume.Mute;
		SEsource.volume = volume.SE;
	}

	// The track already playing keeps playing, so callers may ask for it every frame.
	public void PlayBGM(int i) {
		if (i < 0 || i >= BGM.Length) {
			return;
		}
		if (BGMsource.isPlaying && BGMsource.clip == BGM[i]) {
			return;
		}
		Set_volume();
		BGMsource.Stop();
		BGMsource.clip = BGM[i];
		BGMsource.loop = true;
		BGMsource.Play();
	}

	public void PlaySE(int i) {
		if (i < 0 || i >= SE.Length) {
			return;
		}
		Set_volume();
		SEsource.PlayOneShot(SE[i]);
	}

	public void StopBGM() {
		BGMsource.Stop();
	}
}
