using System.Collections;
using UnityEngine;

[System.Serializable]
public class PreviewScreen : MonoBehaviour {
	public static PreviewScreen instance;

	// The field map's markers, named as GroundController.UpdatePreview's keys: Striker, NonStriker,
	// field_01..field_11, Ball. A marker stands at the ground's x and z times MapScale.
	public GameObject[] Markers;
	public float MapScale = 1;
	public UIButton PauseBtn;

	protected void Awake() {
		instance = this;
		Hide(true);
	}

	public void addEventListener() {
		PauseBtn.SetValueChangedDelegate(this.PauseClicked);
	}

	public void PauseClicked(IUIObject Control) {
		GameModel.instance.GamePaused(true);
	}

	public void hideBtns(bool hide) {
		PauseBtn.Hide(hide);
	}

	public void UpdatePreviewScreen(Hashtable positions) {
		for (int i = 0; i < Markers.Length; i++) {
			if (!positions.ContainsKey(Markers[i].name)) continue;
			Vector3 pos = (Vector3)positions[Markers[i].name];
			Markers[i].transform.localPosition = new Vector3(pos.x * MapScale, pos.z * MapScale, Markers[i].transform.localPosition.z);
		}
	}

	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
		else gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
}
