using UnityEngine;

[System.Serializable]
public class MainMenu : MonoBehaviour 
{
	public static MainMenu instance ;
	
	public UIButton[]  MenuBtns ;
	
	void Awake() 
	{
		instance = this ;
	}
	
	void Start() 
	{
		addEventListener() ;
	}
	
	/// <summary>
	/// Data index picks the target: 0 quick play, 1 tournament, 2 stats.
	/// </summary>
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
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
	}
	
	public void MenuSelected( IUIObject Control )
	{
		UIButton MenuBtn = Control as UIButton;
		GameObject templatePage = null;
		GameObject OpenPage = null;
		
		if( MenuBtn.Data != null )
		{
			HideMe() ;
			
			if(Equals(MenuBtn.Data, 0))
			{
				CONTROLLER.PlayModeSelected = 0 ;
				TossPage.instance.ShowMe() ;
			}
			else if(Equals(MenuBtn.Data, 1))
			{
				CONTROLLER.PlayModeSelected = 1 ;
				// The opponent is the one the tournament state names: the next group match, or the
				// team at oppTeamPosition in the draw of the stage reached.
				if(CONTROLLER.TournamentStage == 0)
					CONTROLLER.opponentTeamIndex = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].MatchList[CONTROLLER.GroupMatchID].teamID ;
				else
					CONTROLLER.opponentTeamIndex = int.Parse(StageList().Split('&')[CONTROLLER.oppTeamPosition]) ;
				TossPage.instance.ShowMe() ;
			}
			else if(Equals(MenuBtn.Data, 2))
			{
				templatePage = (GameObject) Resources.Load("Prefabs/15_Stats");
				OpenPage = (GameObject) Instantiate(templatePage) ;
				OpenPage.name = "15_Stats";
				OpenPage.transform.localPosition = new Vector3(0, 0, 1);
			}
		}
	}
	
	private string StageList()
	{
		if(CONTROLLER.TournamentStage == 1)
			return CONTROLLER.QuaterFinalList ;
		if(CONTROLLER.TournamentStage == 2)
			return CONTROLLER.SemiFinalList ;
		return CONTROLLER.FinalList ;
	}
}
