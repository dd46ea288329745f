using System.Collections;
using UnityEngine;

[System.Serializable]
public class BattingControls : MonoBehaviour {
	public static BattingControls instance;

	// "State 0" a normal shot, "State 1" a power shot.
	public UIStateToggleBtn ShotBtn;
	public UIButton RunBtn;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	public void addEventListener() {
		RunBtn.SetValueChangedDelegate(this.RunClicked);
		RunBtn.Hide(true);
	}

	// One run a tap; the button comes back when the batsmen reach the crease.
	public void RunClicked(IUIObject Control) {
		RunBtn.controlIsEnabled = false;
		StartCoroutine(GameModel.instance.InitRun(true));
	}

	public void EnableShot(bool enable) {
		ShotBtn.Hide(false);
		ShotBtn.controlIsEnabled = enable;
		if (enable) RunBtn.Hide(true);
	}

	// Once the shot is played the run button takes the shot button's place, until the ball is dead.
	public IEnumerator EnableRun(bool enable) {
		ShotBtn.Hide(enable);
		RunBtn.Hide(!enable);
		RunBtn.controlIsEnabled = enable;
		yield break;
	}

	public IEnumerator RunCompleted() {
		RunBtn.controlIsEnabled = true;
		yield break;
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
