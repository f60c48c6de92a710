using UnityEngine;

/// <summary>
/// Persistent settings object: the Music switch and the looped background track on its AudioSource; a track
/// that is already playing is not restarted.
/// </summary>
public class GameSettings : MonoBehaviour {

	public static GameSettings Instance { get; private set; }

	public bool Music = true;

	private int levelAudio;

	void Awake () {
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void StartLevelAudio (int track) {
		levelAudio = track;
		PlayBackground("Sound/Background" + track);
	}

	public void StopLevelAudio () {
		audio.Stop();
	}

	public void StartAngelOfBooksAndLoveBg () {
		PlayBackground("Sound/AngelOfBooksBg");
	}

	public void StopAngelOfBooksAndLoveBg () {
		StartLevelAudio(levelAudio);
	}

	void PlayBackground (string path) {
		if (!Music) {
			audio.Stop();
			return;
		}
		AudioClip clip = Resources.Load<AudioClip>(path);
		if (audio.isPlaying && audio.clip == clip) {
			return;
		}
		audio.clip = clip;
		audio.loop = true;
		audio.Play();
	}
}
