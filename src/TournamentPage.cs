using UnityEngine;

[System.Serializable]
public class TournamentPage : MonoBehaviour 
{
	public static TournamentPage instance ;
	
	public SpriteText StageTxt ;
	public SpriteText WinsTxt ;
	
	// The group's matches, or the draw's pairs, a row each.
	public SpriteText[] Rows ;
	
	// 0 plays the stage's next match, 1 goes back to the main menu.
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
	
	public void addEventListener() 
	{
		for (int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
	}
	
	public void ShowMe() 
	{
		LoadPlayerPrefs.GetTournamentList() ;
		SetTournamentPage() ;
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
	}
	
	/// <summary>
	/// The group shows the player's schedule with the results so far; a knockout stage shows its
	/// draw, where position p faces position count-1-p, as GameOverScreen pairs them.
	/// </summary>
	private void SetTournamentPage()
	{
		if(CONTROLLER.TournamentStage == 0)
		{
			Match[] matches = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList ;
			StageTxt.Text = "GROUP" ;
			WinsTxt.Text = "WINS " + CONTROLLER.previousWinCount + " OF " + CONTROLLER.NextRoundQualification + " TO QUALIFY" ;
			for(int i=0; i<matches.Length; i++)
			{
				Rows[i].Text = "VS " + CONTROLLER.TeamList[matches[i].teamID].teamName.ToUpper() ;
				if(i < CONTROLLER.GroupMatchID)
					Rows[i].Text = Rows[i].Text + ": " + matches[i].resultStr ;
			}
			return ;
		}
		
		string[] draw = StageList().Split('&') ;
		StageTxt.Text = CONTROLLER.TournamentStage == 1 ? "QUARTER-FINALS" : (CONTROLLER.TournamentStage == 2 ? "SEMI-FINALS" : "FINAL") ;
		for(int i=0; i<draw.Length/2; i++)
			Rows[i].Text = CONTROLLER.TeamList[int.Parse(draw[i])].teamName.ToUpper() + " VS " + CONTROLLER.TeamList[int.Parse(draw[draw.Length-1-i])].teamName.ToUpper() ;
	}
	
	private string StageList()
	{
		if(CONTROLLER.TournamentStage == 1)
			return CONTROLLER.QuarterFinalList ;
		if(CONTROLLER.TournamentStage == 2)
			return CONTROLLER.SemiFinalList ;
		return CONTROLLER.FinalList ;
	}
	
	public void MenuSelected( IUIObject Control )
	{
		UIButton MenuBtn = Control as UIButton;
		
		if( MenuBtn.Data != null )
		{
			HideMe() ;
			
			if(Equals(MenuBtn.Data, 0))
			{
				// The opponent is the one the tournament state names: the next group match, or the
				// team at oppTeamPosition in the draw of the stage reached.
				if(CONTROLLER.TournamentStage == 0)
					CONTROLLER.opponentTeamIndex = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList[CONTROLLER.GroupMatchID].teamID ;
				else
					CONTROLLER.opponentTeamIndex = int.Parse(StageList().Split('&')[CONTROLLER.oppTeamPosition]) ;
				TossPage.instance.ShowMe() ;
			}
			else if(Equals(MenuBtn.Data, 1))
				MainMenu.instance.ShowMe() ;
		}
	}
}
