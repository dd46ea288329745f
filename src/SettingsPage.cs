using UnityEngine;

/// <summary>
/// A toggle for each value SavePlayerPrefs.SetSettingsList saves; opened over the paused match.
/// </summary>
[System.Serializable]
public class SettingsPage : MonoBehaviour 
{
	// In SetSettingsList's order: music, commentary, confidence, Facebook. State 0 is off, 1 on.
	public UIStateToggleBtn[] SettingBtns ;
	public UIButton[]  MenuBtns ;
	
	void Start() 
	{
		addEventListener() ;
	}
	
	/// <summary>
	/// Each toggle starts at CONTROLLER's value; Data holds its place in SettingBtns, and the menu
	/// index 0 goes back to the pause screen.
	/// </summary>
	public void addEventListener() 
	{
		SettingBtns[0].SetToggleState(CONTROLLER.BGMusicVal) ;
		SettingBtns[1].SetToggleState(CONTROLLER.CommentaryVal) ;
		SettingBtns[2].SetToggleState(CONTROLLER.ConfidenceVal) ;
		SettingBtns[3].SetToggleState(CONTROLLER.FacebookVal) ;
		for (int i=0; i<SettingBtns.Length; i++)
		{
			SettingBtns[i].Data = i;
			SettingBtns[i].SetValueChangedDelegate(SettingSelected);
		}
		for (int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	
	/// <summary>
	/// Saving also sets the runtime flags. Facebook logs in or out instead: its handlers set
	/// FacebookVal and save.
	/// </summary>
	public void SettingSelected( IUIObject Control )
	{
		UIStateToggleBtn SettingBtn = Control as UIStateToggleBtn ;
		
		if(Equals(SettingBtn.Data, 0))
			CONTROLLER.BGMusicVal = SettingBtn.StateNum ;
		else if(Equals(SettingBtn.Data, 1))
			CONTROLLER.CommentaryVal = SettingBtn.StateNum ;
		else if(Equals(SettingBtn.Data, 2))
			CONTROLLER.ConfidenceVal = SettingBtn.StateNum ;
		
		if(!Equals(SettingBtn.Data, 3))
			SavePlayerPrefs.SetSettingsList() ;
		else if(SettingBtn.StateNum == 1)
			FacebookIntegrator.instance.login() ;
		else
			FacebookIntegrator.instance.LogOutFB() ;
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
		Destroy(this.gameObject) ;
		Resources.UnloadUnusedAssets() ;
	}
	
	public void MenuSelected( IUIObject Control )
	{
		UIButton MenuBtn = Control as UIButton;
		
		if( MenuBtn.Data != null )
		{
			HideMe() ;
			
			if(Equals(MenuBtn.Data, 0))
				PauseGameScreen.instance.Hide(false) ;
		}
	}
}
