/*
 * Runs the pre-match setup screen. ShowMe fills in and brings on the current team, opponent and
 * overs from CONTROLLER. Each tap on buttons 0 to 2 steps one of those indexes and redraws the
 * texts. Any later button saves the choices and hands over to the toss or the tournament page.
 * Awake keeps the single instance and moves the page off screen, and Start gives each button its
 * index as Data, which MenuSelected reads back.
 */
using UnityEngine;

[System.Serializable]
public class SetupPage : MonoBehaviour 
{
	public static SetupPage instance ;
	
	public SpriteText MyTeamName ;
	public SpriteText OppTeamName ;
	public SpriteText OversTxt ;
	
	// 0 my team, 1 opponent, 2 overs: each tap steps to the next choice; 3 saves and goes on.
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
	
	/// <summary>
	/// Quick play (PlayModeSelected 0) picks the opponent too; a tournament takes its opponents
	/// from the schedule.
	/// </summary>
	public void ShowMe() 
	{
		if(CONTROLLER.PlayModeSelected == 0 && CONTROLLER.opponentTeamIndex == CONTROLLER.myTeamIndex)
			CONTROLLER.opponentTeamIndex = NextTeam(CONTROLLER.opponentTeamIndex, CONTROLLER.myTeamIndex) ;
		MenuBtns[1].Hide(CONTROLLER.PlayModeSelected != 0) ;
		OppTeamName.Hide(CONTROLLER.PlayModeSelected != 0) ;
		SetSetupPage() ;
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
	}
	
	private void SetSetupPage()
	{
		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper() ;
		OppTeamName.Text = "VS " + CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper() ;
		OversTxt.Text = CONTROLLER.Overs[CONTROLLER.oversSelectedIndex] + " OVERS" ;
	}
	
	// The team after index in the list, passing over the one the other side has.
	private int NextTeam(int index, int other)
	{
		// For example, with four teams, index 3 and other 0, it tries 0, skips it and returns 1;
		// with other at -1 no index is skipped.
		do
			index = (index + 1) % CONTROLLER.TeamList.Length ;
		while(index == other) ;
		return index ;
	}
	
	public void MenuSelected( IUIObject Control )
	{
		UIButton MenuBtn = Control as UIButton;
		
		if( MenuBtn.Data == null )
			return ;
		int id = (int)MenuBtn.Data ;
		
		if(id == 0)
			CONTROLLER.myTeamIndex = NextTeam(CONTROLLER.myTeamIndex, CONTROLLER.PlayModeSelected == 0 ? CONTROLLER.opponentTeamIndex : -1) ;
		else if(id == 1)
			CONTROLLER.opponentTeamIndex = NextTeam(CONTROLLER.opponentTeamIndex, CONTROLLER.myTeamIndex) ;
		else if(id == 2)
			CONTROLLER.oversSelectedIndex = (CONTROLLER.oversSelectedIndex + 1) % CONTROLLER.Overs.Length ;
		else
		{
			// The choices are saved before the next page opens, and the return skips redrawing a
			// page that is now off screen.
			HideMe() ;
			if(CONTROLLER.PlayModeSelected == 0)
			{
				SavePlayerPrefs.SetQuickPlayList() ;
				TossPage.instance.ShowMe() ;
			}
			else
			{
				SavePlayerPrefs.SetTournamentList() ;
				TournamentPage.instance.ShowMe() ;
			}
			return ;
		}
		SetSetupPage() ;
	}
}
