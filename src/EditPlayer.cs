using UnityEngine;

[System.Serializable]
public class EditPlayer : MonoBehaviour 
{
	public static EditPlayer instance ;
	
	public SpriteText PlayerName ;
	public SpriteText TeamName ;
	
	// States "No"/"Yes"; the bowling toggle "None", "Fast", "OffSpin", "LegSpin" for ranks "", "0", "1", "2".
	public UIStateToggleBtn CaptainBtn ;
	public UIStateToggleBtn KeeperBtn ;
	public UIStateToggleBtn BowlingBtn ;
	
	public UIButton[]  MenuBtns ;
	
	void Awake() 
	{
		instance = this ;
		HideMe();
	}
	
	void Start() 
	{
		addEventListener() ;
	}
	
	/// <summary>
	/// Data index picks the field: 0 captain, 1 keeper, 2 bowling rank; menu button 0 is back.
	/// </summary>
	public void addEventListener() 
	{
		CaptainBtn.Data = 0 ;
		KeeperBtn.Data = 1 ;
		BowlingBtn.Data = 2 ;
		CaptainBtn.SetValueChangedDelegate(PropSelected);
		KeeperBtn.SetValueChangedDelegate(PropSelected);
		BowlingBtn.SetValueChangedDelegate(PropSelected);
		for (int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	
	/// <summary>
	/// Shows the player at CONTROLLER.EditTeamIndex / EditPlayerIndex.
	/// </summary>
	public void EditPlayerInfo() 
	{
		Player player = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].PlayerList[CONTROLLER.EditPlayerIndex] ;
		TeamName.Text = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].teamName.ToUpper() ;
		PlayerName.Text = player.PlayerName.ToUpper() ;
		CaptainBtn.SetToggleState(player.isCaptain ? 1 : 0) ;
		KeeperBtn.SetToggleState(player.isKeeper ? 1 : 0) ;
		BowlingBtn.SetToggleState(player.BowlerList.bowlingType == "" ? 0 : int.Parse(player.BowlerList.bowlingType) + 1) ;
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
	}
	
	/// <summary>
	/// A tap has already moved the toggle to its next state; the player takes it at once.
	/// </summary>
	public void PropSelected( IUIObject Control )
	{
		UIStateToggleBtn Btn = Control as UIStateToggleBtn ;
		Player player = CONTROLLER.TeamList[CONTROLLER.EditTeamIndex].PlayerList[CONTROLLER.EditPlayerIndex] ;
		
		if(Equals(Btn.Data, 0))
			player.isCaptain = Btn.StateNum == 1 ;
		else if(Equals(Btn.Data, 1))
			player.isKeeper = Btn.StateNum == 1 ;
		else if(Equals(Btn.Data, 2))
			player.BowlerList.bowlingType = Btn.StateNum == 0 ? "" : "" + (Btn.StateNum - 1) ;
	}
	
	public void MenuSelected( IUIObject Control )
	{
		UIButton MenuBtn = Control as UIButton;
		
		if(Equals(MenuBtn.Data, 0))
		{
			HideMe() ;
			SquadPage.instance.ShowMe() ;
		}
	}
}
