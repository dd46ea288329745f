/*
 * Shows the two selected teams side by side, with names, flags, player names, a captain mark and a
 * role mark per slot, all read from CONTROLLER.TeamList at myTeamIndex and opponentTeamIndex. The
 * page stays in the scene as a single static instance and is moved between CONTROLLER.SHOWPOS and
 * HIDEPOS instead of being destroyed, and ShowMe refills it each time. Player buttons record which
 * player to edit in CONTROLLER and hand over to EditPlayer, and the back button returns to
 * TossPage. The next button runs ValidateTeam, which either opens an error popup or saves the
 * teams and loads the Ground scene.
 */
using UnityEngine;

[System.Serializable]
public class SquadPage : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; the last SquadPage to wake replaces any earlier one.
	/// </summary>
	public static SquadPage instance ;
	
	public SpriteText MyTeamName ;
	public SpriteText OppTeamName ;
	
	public UIStateToggleBtn MyTeamFlag ;
	public UIStateToggleBtn OppTeamFlag ;
	
	public UIButton[]  MenuBtns ;
	
	public SpriteText[] MyTeam ;
	public SpriteText[] OppTeam ;
	
	public UIButton[] MyTeamBtns ;
	public UIButton[] OppTeamBtns ;
	
	public UIStateToggleBtn[] MyTeamProp ;
	public UIStateToggleBtn[] OppTeamProp ;
	
	/// <summary>
	/// Only registers and hides the page. Button wiring lives in addEventListener, which this class
	/// doesn't call itself.
	/// </summary>
	void Awake() 
	{
		instance = this ;
		HideMe();
	}
	
	public void addEventListener() 
	{
		for (int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		// Each player button's Data is its slot index, which EditMyTeam and EditOppTeam copy into
		// CONTROLLER.EditPlayerIndex.
		for(int i=0; i<MyTeamBtns.Length; i++)
		{
			MyTeamBtns[i].Data = i ;
			MyTeamBtns[i].SetValueChangedDelegate(EditMyTeam);
		}
		for(int i=0; i<OppTeamBtns.Length; i++)
		{
			OppTeamBtns[i].Data = i ;
			OppTeamBtns[i].SetValueChangedDelegate(EditOppTeam);
		}
		// Role marks and flags are display-only, so their input is switched off.
		for(int i=0; i<MyTeamProp.Length; i++)
			MyTeamProp[i].controlIsEnabled = false ;
			
		for(int i=0; i<OppTeamProp.Length; i++)
			OppTeamProp[i].controlIsEnabled = false ;
		
		MyTeamFlag.controlIsEnabled = false ;
		OppTeamFlag.controlIsEnabled = false ;
	}
	
	/// <summary>
	/// Refills the page before moving it on screen, so the current CONTROLLER data is what appears.
	/// </summary>
	public void ShowMe() 
	{
		this.SetSquadPage() ;
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
	}
	
	private void SetSquadPage()
	{
		MyTeamName.Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].teamName.ToUpper() ;
		OppTeamName.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper() ;
		
		// Flag states are named by team index; for example, myTeamIndex 3 selects the state "State
		// 3".
		string TeamStrName = null;
		TeamStrName = "State " + CONTROLLER.myTeamIndex ;
		MyTeamFlag.SetToggleState(TeamStrName);
		
		TeamStrName = "State " + CONTROLLER.opponentTeamIndex ;
		OppTeamFlag.SetToggleState(TeamStrName);
		
		// One index drives both name arrays, both role arrays and both PlayerList lists, so each
		// needs at least MyTeam.Length entries.
		for(int i=0; i<MyTeam.Length; i++)
		{
			MyTeam[i].Text = CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].PlayerName.ToUpper();
			OppTeam[i].Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].PlayerName.ToUpper();
			
			// A captain gets " (C)" after the upper-cased name, so "ABC" becomes "ABC (C)".
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isCaptain == true)
				MyTeam[i].Text = MyTeam[i].Text + " (C)";
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isCaptain == true)
				OppTeam[i].Text = OppTeam[i].Text + " (C)";
			
			// Slots 0 to 6 count as batting order: a ranked bowler there is an all-rounder,
			// otherwise a batter. Later slots get "Bowl" when ranked, otherwise "Bat". The keeper
			// check runs last so it overrides either mark.
			if(i <=6)
			{	
				// A player counts as a bowler whenever bowlingType is not the empty string.
				// ValidateTeam uses the same test to count bowlers.
				if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingType != "")
					MyTeamProp[i].SetToggleState("Allround") ;
				else
					MyTeamProp[i].SetToggleState("Bat") ;
				
				if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingType != "")
					OppTeamProp[i].SetToggleState("Allround") ;
				else
					OppTeamProp[i].SetToggleState("Bat") ;
			}
			else
			{
				if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingType != "")
					MyTeamProp[i].SetToggleState("Bowl") ;
				else
					MyTeamProp[i].SetToggleState("Bat") ;
				
				if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingType != "")
					OppTeamProp[i].SetToggleState("Bowl") ;
				else
					OppTeamProp[i].SetToggleState("Bat") ;
			}
			
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isKeeper == true)
				MyTeamProp[i].SetToggleState("Keeper") ;
			
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isKeeper == true)
				OppTeamProp[i].SetToggleState("Keeper") ;
		}
	}
	
	public void MenuSelected( IUIObject Control ) 
	{
		UIButton MenuBtn = Control as UIButton ;
		
		// Data 0 swaps back to TossPage and 1 validates the squads. ValidateTeam decides whether
		// the game moves on.
		if( MenuBtn.Data != null )
		{
			if(Equals(MenuBtn.Data, 0))
			{
				HideMe() ;
				TossPage.instance.ShowMe() ;
			}
			else if(Equals(MenuBtn.Data, 1))
			{
				ValidateTeam() ;
			}
		}
	}
	
	/// <summary>
	/// Checks run in a fixed order: my captain, opponent captain, my keeper, opponent keeper, my
	/// bowlers, then opponent bowlers. The first failure shows its error id (1 to 10) and stops,
	/// and only when all pass does ShowError(0) start the match.
	/// </summary>
	private void ValidateTeam()
	{
		int PlayerIndex = 0 ;
		
		int Captincount = 0 ;
		
		// The loop stops at the second captain it finds. With exactly one, PlayerIndex holds that
		// slot and is stored as CaptainIndex. Indices stored here stay written even if a later
		// check fails.
		for(int i=0; i<MyTeam.Length; i++)
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isCaptain)
			{
				PlayerIndex = i;
				Captincount += 1 ;
				if(Captincount >= 2)
				{
					ShowError(1) ;
					return ;
				}
			}
			
		if(Captincount == 0)
		{
			ShowError(2) ;
			return ;
		}
		else
			CONTROLLER.TeamList[CONTROLLER.myTeamIndex].CaptainIndex = PlayerIndex ;
			
		Captincount = 0;
		for(int i=0; i<OppTeam.Length; i++)
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isCaptain)
			{
				PlayerIndex = i;
				Captincount += 1 ;
				if(Captincount >= 2)
				{
					ShowError(3) ;
					return ;
				}
			}
			
		if(Captincount == 0)
		{
			ShowError(4) ;
			return ;
		}
		else
			CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].CaptainIndex = PlayerIndex ;
		
		// Keepers are checked the same way as captains, and their slot goes to KeeperIndex.
		int Keepercount = 0 ;
		for(int i=0; i<MyTeam.Length; i++)
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].isKeeper)
			{
				PlayerIndex = i;
				Keepercount += 1 ;
				if(Keepercount >= 2)
				{
					ShowError(5) ;
					return ;
				}
			}
			
		if(Keepercount == 0)
		{
			ShowError(6) ;
			return ;
		}
		else
			CONTROLLER.TeamList[CONTROLLER.myTeamIndex].KeeperIndex = PlayerIndex ;
			
		Keepercount = 0;
		for(int i=0; i<OppTeam.Length; i++)
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].isKeeper)
			{
				PlayerIndex = i;
				Keepercount += 1 ;
				if(Keepercount >= 2)
				{
					ShowError(7) ;
					return ;
				}
			}
			
		if(Keepercount == 0)
		{
			ShowError(8) ;
			return ;
		}
		else
			CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].KeeperIndex = PlayerIndex ;
		
		// Bowlers are numbered in slot order as they are found; for example, bowlers in slots 2,
		// 5, 7, 9 and 10 get bowlingOrder 1 to 5. The numbers are written before the count is
		// checked, and a count of 5 to 8 inclusive passes.
		int BowlerCount = 0 ; 
		for(int i=0; i<MyTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingType != "")
			{
				BowlerCount += 1 ;
				CONTROLLER.TeamList[CONTROLLER.myTeamIndex].PlayerList[i].BowlerList.bowlingOrder = BowlerCount ;
			}
		}
		
		if(BowlerCount < 5 || BowlerCount > 8)
		{
			ShowError(9) ;
			return ;
		}
		
		BowlerCount = 0 ;
		for(int i=0; i<OppTeam.Length; i++)
		{
			if(CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingType != "")
			{
				BowlerCount += 1 ;
				CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].PlayerList[i].BowlerList.bowlingOrder = BowlerCount ;
			}
		}
		
		if(BowlerCount < 5 || BowlerCount > 8)
		{
			ShowError(10) ;
			return ;
		}
			
		ShowError(0);
	}
	
	/// <summary>
	/// A positive id loads the ErrorPopup prefab and hands its ErrorMsg component the message for
	/// that id. Any other id opens the 19_Preload page, saves the team list through SavePlayerPrefs
	/// and loads the Ground scene.
	/// </summary>
	private void ShowError(int id)
	{
		GameObject templatePage = null;
		GameObject TempPage = null;
		
		if(id > 0)
		{
			string ErrorMsgTxt = null ;
			templatePage = (GameObject) Resources.Load("Prefabs/ErrorPopup");
			TempPage = (GameObject) Instantiate(templatePage) ;
			TempPage.name = "ErrorPopup";
			TempPage.transform.localPosition = new Vector3(0, 0, 1);
			
			ErrorMsg Message = (ErrorMsg) TempPage.GetComponent("ErrorMsg") ;
			
			if (Message != null)
			{
				if(id == 1)
					ErrorMsgTxt = "There should be only one captain in your team" ;
				else if(id == 2)
					ErrorMsgTxt = "Please choose your team captain" ;
				else if(id == 3)
					ErrorMsgTxt = "There should be only one captain in opponent team" ;
				else if(id == 4)
					ErrorMsgTxt = "Please choose opponenet team captain" ;
				else if(id == 5)
					ErrorMsgTxt = "There should be only one wicket keeper in your team" ;
				else if(id == 6)
					ErrorMsgTxt = "Please choose your team wicket keeper" ;
				else if(id == 7)
					ErrorMsgTxt = "There should be only one wicket keeper in opponent team" ;
				else if(id == 8)
					ErrorMsgTxt = "Please choose opponent team wicket keeper" ;
				else if(id == 9)
					ErrorMsgTxt = "There should be minimum 5 and maximum 8 bowlers in your team" ;
				else if(id == 10)
					ErrorMsgTxt = "There should be minimum 5 and maximum 8 bowlers in opponent team" ;
				
				Message.DisplayError(ErrorMsgTxt);
			}
		}
		else
		{
			templatePage = (GameObject) Resources.Load("Prefabs/19_Preload");
			TempPage = (GameObject) Instantiate(templatePage) ;
			TempPage.name = "19_Preload";
			TempPage.transform.localPosition = new Vector3(0, 0, 1);
			
			SavePlayerPrefs.SetTeamList() ;
			Application.LoadLevel("Ground");
		}
	}
	
	
	/// <summary>
	/// Stores the team and player slot to edit in CONTROLLER before EditPlayerInfo is invoked, so
	/// CONTROLLER already holds them when it runs. EditOppTeam does the same for the opponent team.
	/// </summary>
	public void EditMyTeam( IUIObject Control )
	{
		UIButton Btn = Control as UIButton ;
		
		if(Btn != null)
		{
			CONTROLLER.EditTeamIndex = CONTROLLER.myTeamIndex ;
			CONTROLLER.EditPlayerIndex = (int)Btn.Data ;
			
			HideMe() ;
			EditPlayer.instance.EditPlayerInfo();
		}
	}
	
	public void EditOppTeam( IUIObject Control )
	{
		UIButton Btn = Control as UIButton ;
		
		if(Btn != null)
		{
			CONTROLLER.EditTeamIndex = CONTROLLER.opponentTeamIndex ;
			CONTROLLER.EditPlayerIndex = (int)Btn.Data ;
			
			HideMe() ;
			EditPlayer.instance.EditPlayerInfo();
		}
	}
}
