using UnityEngine;

/// <summary>
/// The controls, as GameModel, GroundController and the control pages read them; opened over the
/// paused match.
/// </summary>
[System.Serializable]
public class HelpPage : MonoBehaviour 
{
	// One text each for bowling, batting, running and pausing.
	public SpriteText[] HelpTxt ;
	public UIButton[]  MenuBtns ;
	
	private string[] Controls = {
		"Bowling: the arrow keys or a drag move the spot, S fixes it; S or a tap stops the speed meter, then a spinner's angle meter",
		"Batting: left and right or a drag move the batsman; hold the arrows for the shot's way and press S, or swipe that way; A or the shot button for power",
		"Running: D or the Run button",
		"Pausing: Escape or the pause button; S goes on from the score cards"
	};
	
	void Start() 
	{
		for (int i=0; i<HelpTxt.Length; i++)
			HelpTxt[i].Text = Controls[i] ;
		addEventListener() ;
	}
	
	/// <summary>
	/// Data index picks the target: 0 back to the pause screen.
	/// </summary>
	public void addEventListener() 
	{
		for (int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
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
