using UnityEngine;

// Plays the game's sounds ("Sounds/<name>") and, when commentary is on, the commentary
// ("Commentary/<name>"), each on its own source.
[System.Serializable]
public class SoundController : MonoBehaviour {
	public AudioSource Commentary;
	public AudioSource Game;

	protected void Awake() {
		CONTROLLER.sndController = this;
	}

	public void PlayCommentarySnd(string SoundType) {
		if (CONTROLLER.CommentaryVal == 1) Play(Commentary, "Commentary/" + SoundType);
	}

	public void PlayGameSnd(string SoundType) {
		Play(Game, "Sounds/" + SoundType);
	}

	private void Play(AudioSource source, string path) {
		source.clip = Resources.Load(path) as AudioClip;
		source.Play();
	}
}
