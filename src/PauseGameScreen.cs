/*
 * Pause overlay that shows both teams' flags and names, the batting team and the live score read
 * from GameModel, and routes six navigation buttons by index. Hide(false) refreshes those labels,
 * moves the screen to CONTROLLER.SHOWPOS and asks AdIntegrate for an ad; any button press hides
 * the screen before acting.
 */
using UnityEngine;

[System.Serializable]
public class PauseGameScreen : MonoBehaviour {
	public static PauseGameScreen instance;
	
	public UIStateToggleBtn MyTeamFlag;
	public SpriteText MyTeamName;
	public UIStateToggleBtn OppTeamFlag;
	public SpriteText OppTeamTxt;
	public SpriteText TeamName;
	public SpriteText ScoreTxt;
	public UIButton[] NavigationBtns;
	
	protected void Awake() {
		instance = this;
		Hide(true);
	}
	
	/// <summary>
	/// Each button's Data is its array index, so the order of NavigationBtns decides what each
	/// button does in menuClicked.
	/// </summary>
	public void addEventListener() {
		int i;
		i = 0;
		while (i < NavigationBtns.Length) {
			NavigationBtns[i].Data = i;
			NavigationBtns[i].SetValueChangedDelegate(this.menuClicked);
			i++;
		}
		MyTeamFlag.controlIsEnabled = false;
		OppTeamFlag.controlIsEnabled = false;
	}
	
	private void UpdateGamePause() {
		string key;
		key = "State " + CONTROLLER.myTeamIndex;
		MyTeamFlag.SetToggleState(key);
		key = "State " + CONTROLLER.opponentTeamIndex;
		OppTeamFlag.SetToggleState(key);
		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper();
		OppTeamTxt.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper();
		TeamName.Text = CONTROLLER.BattingTeamName.ToUpper();
		ScoreTxt.Text = GameModel.ScoreStr + " in " + GameModel.OversStr;
	}
	
	public void menuClicked(IUIObject Control) {
		Hide(true);
		UIButton button = Control as UIButton;
		GameObject prefab;
		GameObject GO;
		Vector3 pos;
		// Index 0 calls GamePaused(false), 1 and 2 open the batting and bowling scorecards, 3
		// opens help, 4 opens settings and 5 quits. A control that is not a UIButton only hides
		// the screen.
		if (button != null) if (object.Equals(button.Data, 0)) GameModel.instance.GamePaused(false); else if (object.Equals(button.Data, 1)) GameModel.instance.ShowBattingScoreCard(); else if (object.Equals(button.Data, 2)) GameModel.instance.ShowBowlingScoreCard(); else if (object.Equals(button.Data, 3)) {
			// Help and settings are instantiated from Resources prefabs and placed at local (0, 0,
			// 1). Each axis is set by reading, editing and writing back localPosition, because
			// that property returns a Vector3 copy.
			prefab = (GameObject)Resources.Load("Prefabs/12_Help");
			GO = (GameObject)Object.Instantiate(prefab);
			GO.name = "12_Help";
			pos = GO.transform.localPosition;
			pos.x = 0;
			GO.transform.localPosition = pos;
			pos = GO.transform.localPosition;
			pos.y = 0;
			GO.transform.localPosition = pos;
			pos = GO.transform.localPosition;
			pos.z = 1;
			GO.transform.localPosition = pos;
		} else if (object.Equals(button.Data, 4)) {
			// The ad is hidden before settings open when CONTROLLER.CanShowAd is false.
			if ((AdIntegrate.instance != null) && (!CONTROLLER.CanShowAd)) AdIntegrate.instance.HideAd();
			prefab = (GameObject)Resources.Load("Prefabs/11_Settings");
			GO = (GameObject)Object.Instantiate(prefab);
			GO.name = "11_Settings";
			pos = GO.transform.localPosition;
			pos.x = 0;
			GO.transform.localPosition = pos;
			pos = GO.transform.localPosition;
			pos.y = 0;
			GO.transform.localPosition = pos;
			pos = GO.transform.localPosition;
			pos.z = 1;
			GO.transform.localPosition = pos;
		} else if (object.Equals(button.Data, 5)) GameModel.instance.GameQuitted();
	}
	
	public void Hide(bool hide) {
		if (hide) gameObject.transform.localPosition = CONTROLLER.HIDEPOS; else {
			this.UpdateGamePause();
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
			// An ad is requested on every show, whenever an AdIntegrate instance exists.
			if (AdIntegrate.instance != null) AdIntegrate.instance.ShowAd();
		}
	}
}
