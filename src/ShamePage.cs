/*
 * Shows nine counters from AchievementList as trophy toggle buttons, each "locked" with a blank
 * count when its counter is zero and "unlocked" with the number otherwise, next to a row of page
 * dots that follows the scroll list. Start runs addEventListener as a coroutine, which lights the
 * current dot, fills the trophies through SetShamePage, wires the menu buttons and scroll snaps,
 * and wires the trophy buttons only after a short wait. Tapping a trophy re-applies the states and
 * shows a description chosen by its index and current state. Menu buttons destroy this page and
 * instantiate another page prefab in its place.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShamePage : MonoBehaviour 
{
	public SpriteText DescTxt  ;
	
	public UIScrollList UIScroller ;
	public UIButton[]  MenuBtns ;
	
	public UIStateToggleBtn[] Tropies ;
	public SpriteText[] countTxt ;
	
	public UIStateToggleBtn[] Dots ;
	
	/// <summary>
	/// Cleared while SetShamePage runs and set again after its short wait. TropiesSelected restarts
	/// the refresh only while this is true, so repeated taps in that window don't stack refreshes.
	/// </summary>
	private bool CanToggle = true ;
	/// <summary>
	/// Index of the dot marked "Active". It starts at 0, so the first dot is lit before any snap
	/// event arrives.
	/// </summary>
	private int CurrentItemSnapped ;
	
	void Start()
	{
		StartCoroutine(addEventListener()) ;
	}
	
	public IEnumerator addEventListener()
	{
		// The dots are switched off as controls, and only UIScrollerSnapped changes their state.
		for(int i=0; i<Dots.Length; i++)
			Dots[i].controlIsEnabled = false;
			
		Dots[CurrentItemSnapped].SetToggleState("Active") ;
		DescTxt.Text = "" ;

		StartCoroutine(SetShamePage()) ;
		
		for(int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i ;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		
		UIScroller.AddItemSnappedDelegate(UIScrollerSnapped);
		yield return new WaitForSeconds(0.01f) ;
		
		// Trophy delegates are attached after the wait, by which point SetShamePage has already
		// applied the first set of states.
		for(int i=0; i<Tropies.Length; i++)
		{
			Tropies[i].Data = i ;
			Tropies[i].SetValueChangedDelegate(TropiesSelected);
		}
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, so callers such as MenuSelected keep running
	/// after this and can open the next page.
	/// </summary>
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
		Destroy(this.gameObject) ;
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Moves the "Active" mark from the previously snapped dot to the dot matching the snapped list
	/// item's index. For example, snapping item 2 after item 0 sets dot 0 to "Normal" and dot 2 to
	/// "Active". Dots needs an entry for every list item.
	/// </summary>
	public void UIScrollerSnapped( IUIObject Control )
	{
		UIListItemContainer Snapper = UIScroller.SnappedItem as UIListItemContainer ;
		
		Dots[CurrentItemSnapped].SetToggleState("Normal") ;
		CurrentItemSnapped = Snapper.Index ;
		Dots[CurrentItemSnapped].SetToggleState("Active") ;
	}
	
	private IEnumerator SetShamePage()
	{
		CanToggle = false ;
		// Each block below maps one AchievementList counter to a fixed trophy slot from 0 to 8, so
		// Tropies and countTxt need at least nine entries in that order. A counter of 3 gives
		// "unlocked" and the text "3".
		if(AchievementList.LostOneMatch == 0)
		{
			Tropies[0].SetToggleState("locked") ;
			countTxt[0].Text = "" ;
		}
		else
		{
			Tropies[0].SetToggleState("unlocked") ;
			countTxt[0].Text = "" + AchievementList.LostOneMatch ;
		}
		
		if(AchievementList.MaidenOver == 0)
		{
			Tropies[1].SetToggleState("locked") ;
			countTxt[1].Text = "" ;
		}
		else
		{
			Tropies[1].SetToggleState("unlocked") ;
			countTxt[1].Text = "" + AchievementList.MaidenOver ;
		}
		
		if(AchievementList.GoldenDuck == 0)
		{
			Tropies[2].SetToggleState("locked") ;
			countTxt[2].Text = "" ;
		}
		else
		{
			Tropies[2].SetToggleState("unlocked") ;
			countTxt[2].Text = "" + AchievementList.GoldenDuck ;
		}
		
		if(AchievementList.MaxRunsInAOver == 0)
		{
			Tropies[3].SetToggleState("locked") ;
			countTxt[3].Text = "" ;
		}
		else
		{
			Tropies[3].SetToggleState("unlocked") ;
			countTxt[3].Text = "" + AchievementList.MaxRunsInAOver ;
		}
		
		if(AchievementList.GivenHatrickSixes == 0)
		{
			Tropies[4].SetToggleState("locked") ;
			countTxt[4].Text = "" ;
		}
		else
		{
			Tropies[4].SetToggleState("unlocked") ;
			countTxt[4].Text = "" + AchievementList.GivenHatrickSixes ;
		}
		
		if(AchievementList.WithoutBoundary == 0)
		{
			Tropies[5].SetToggleState("locked") ;
			countTxt[5].Text = "" ;
		}
		else
		{
			Tropies[5].SetToggleState("unlocked") ;
			countTxt[5].Text = "" + AchievementList.WithoutBoundary ;
		}
		
		if(AchievementList.MaxWides == 0)
		{
			Tropies[6].SetToggleState("locked") ;
			countTxt[6].Text = "" ;
		}
		else
		{
			Tropies[6].SetToggleState("unlocked") ;
			countTxt[6].Text = "" + AchievementList.MaxWides ;
		}
		
		if(AchievementList.AllOut == 0)
		{
			Tropies[7].SetToggleState("locked") ;
			countTxt[7].Text = "" ;
		}
		else
		{
			Tropies[7].SetToggleState("unlocked") ;
			countTxt[7].Text = "" + AchievementList.AllOut ;
		}
		
		if(AchievementList.LoseInARow == 0)
		{
			Tropies[8].SetToggleState("locked") ;
			countTxt[8].Text = "" ;
		}
		else
		{
			Tropies[8].SetToggleState("unlocked") ;
			countTxt[8].Text = "" + AchievementList.LoseInARow ;
		}
		yield return new WaitForSeconds(0.001f) ;
		CanToggle = true ;
	}
	
	/// <summary>
	/// Whether or not the refresh starts, the description is picked from the tapped button's Data
	/// index (0 to 8) and its StateNum. State 0 shows what the trophy asks for, and any other state
	/// shows the earned message.
	/// </summary>
	public void TropiesSelected( IUIObject Control )
	{
		UIStateToggleBtn TropyBtn = Control as UIStateToggleBtn ;
		
		if(TropyBtn != null && CanToggle == true)
			StartCoroutine(SetShamePage()) ;
		
		if(Equals(TropyBtn.Data, 0))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Lose a match" ;
			else
				DescTxt.Text = "Loser! You had lose a match" ;
			
		else if(Equals(TropyBtn.Data, 1))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Not scoring a run in a over" ;
			else
				DescTxt.Text = "Test Player! You didnt scored any runs in a over" ;
				
		else if(Equals(TropyBtn.Data, 2))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Getting out of first ball" ;
			else
				DescTxt.Text = "Golden Duck! You had given a wicket of first ball faced" ;
				
		else if(Equals(TropyBtn.Data, 3))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Giving more than 20 runs in a over" ;
			else
				DescTxt.Text = "What a Bowler? You had given more than 20 runs in a over" ;
		
		else if(Equals(TropyBtn.Data, 4))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Give three continous sixes while bowling" ;
			else
				DescTxt.Text = "You gave three continous sixes while bowling" ;
			
		else if(Equals(TropyBtn.Data, 5))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Complete an innings without scoring a boundary" ;
			else
				DescTxt.Text = "You had completed an innings without scoring a boundary" ;
				
		else if(Equals(TropyBtn.Data, 6))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Bowl more than 6 wides in a game" ;
			else
				DescTxt.Text = "You had given 6 wides in a game while bowling" ;
		
		else if(Equals(TropyBtn.Data, 7))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Getting all out in an innings" ;
			else
				DescTxt.Text = "Shame! You had got all out in an innings" ;
			
		else if(Equals(TropyBtn.Data, 8))
			if(TropyBtn.StateNum == 0)
				DescTxt.Text = "Lose three matches continously" ;
			else
				DescTxt.Text = "Loser! You had lost three matches continously" ;
			
	}
	
	/// <summary>
	/// Data 0 opens the "17_Fame" prefab and 1 opens "15_Stats", each placed at z = 1. This page is
	/// hidden and destroyed first, and any other index does only that.
	/// </summary>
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
				templatePage = (GameObject) Resources.Load("Prefabs/17_Fame");
				OpenPage = (GameObject) Instantiate(templatePage) ;
				OpenPage.name = "17_Fame";
				OpenPage.transform.localPosition = new Vector3(0, 0, 1);
			}
			else if(Equals(MenuBtn.Data, 1))
			{
				templatePage = (GameObject) Resources.Load("Prefabs/15_Stats");
				OpenPage = (GameObject) Instantiate(templatePage) ;
				OpenPage.name = "15_Stats";
				OpenPage.transform.localPosition = new Vector3(0, 0, 1);
			}
		}
	}
}
