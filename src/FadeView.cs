using UnityEngine;

// A black cover over the ground: FadeIn darkens it, FadeOut clears it.
[System.Serializable]
public class FadeView : MonoBehaviour {
	public static FadeView instance;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	public void FadeIn(float time) {
		iTween.FadeTo(gameObject, 1, time);
	}

	public void FadeOut(float time) {
		iTween.FadeTo(gameObject, 0, time);
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
