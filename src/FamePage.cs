using UnityEngine;

/// <summary>
/// The hall of fame: ShamePage's counterpart for the feats AchivementHolder names with IDs 0 to 16.
/// </summary>
[System.Serializable]
public class FamePage : MonoBehaviour 
{
	public SpriteText DescTxt  ;
	
	public UIScrollList UIScroller ;
	public UIButton[]  MenuBtns ;
	
	// In feat ID order, 0 to 16.
	public UIStateToggleBtn[] Tropies ;
	public SpriteText[] countTxt ;
	
	public UIStateToggleBtn[] Dots ;
	
	private int CurrentItemSnapped ;
	
	// What each feat asks, as GameModel and GameOverScreen test for it.
	private string[] Goals = {
		"Runs Margin: bat first and win by 50 runs or more",
		"Hatrick Fours: hit three fours in a row",
		"Maiden Over Wicket: bowl an over that gives no runs and takes a wicket",
		"Good runrate: score 10 runs an over or more in an innings",
		"Century: a batsman scores 100",
		"Good strike: a batsman scores 20 or more at a strike rate of 300 or more",
		"50% Over Remaining: chase and win with half the balls or more left",
		"Half century: a batsman scores 50",
		"Hatrick sixes: hit three sixes in a row",
		"Won Match: win a match",
		"Six continous wickets: take wickets with six balls in a row",
		"Hatrick wickets: take wickets with three balls in a row",
		"12 sixes: hit 12 sixes in an innings",
		"Six Continous fours: hit six fours in a row",
		"Six Continous sixes: hit six sixes in a row",
		"No loss win: chase and win without losing a wicket",
		"Won 10 Matches: win 10 matches in a row"
	};
	
	/// <summary>
	/// The dots are display-only and the one at the snapped index starts lit; Data holds each
	/// trophy's feat ID and each menu button's index (0 the hall of shame, 1 the stats page).
	/// </summary>
	void Start()
	{
		for(int i=0; i<Dots.Length; i++)
			Dots[i].controlIsEnabled = false;
			
		Dots[CurrentItemSnapped].SetToggleState("Active") ;
		DescTxt.Text = "" ;
		SetFamePage() ;
		
		for(int i=0; i<MenuBtns.Length; i++)
		{
			MenuBtns[i].Data = i ;
			MenuBtns[i].SetValueChangedDelegate(MenuSelected);
		}
		
		UIScroller.AddItemSnappedDelegate(UIScrollerSnapped);
		
		for(int i=0; i<Tropies.Length; i++)
		{
			Tropies[i].Data = i ;
			Tropies[i].SetValueChangedDelegate(TropiesSelected);
		}
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
		Destroy(this.gameObject) ;
		Resources.UnloadUnusedAssets();
	}
	
	public void UIScrollerSnapped( IUIObject Control )
	{
		UIListItemContainer Snapper = UIScroller.SnappedItem as UIListItemContainer ;
		
		Dots[CurrentItemSnapped].SetToggleState("Normal") ;
		CurrentItemSnapped = Snapper.Index ;
		Dots[CurrentItemSnapped].SetToggleState("Active") ;
	}
	
	/// <summary>
	/// Each trophy is "locked" with blank text when its count is zero, otherwise "unlocked" with
	/// the count.
	/// </summary>
	private void SetFamePage()
	{
		int[] counts = { AchievementList.RunMargin, AchievementList.HatrickFours, AchievementList.MaidenOverWicket,
			AchievementList.GoodRunRate, AchievementList.Century, AchievementList.StrikeRate, AchievementList.OverMargin,
			AchievementList.HalfCentury, AchievementList.HatrickSixes, AchievementList.WonOneMatch, AchievementList.SixWickets,
			AchievementList.HatrickWickets, AchievementList.MaxSixes, AchievementList.SixFours, AchievementList.SixSixes,
			AchievementList.NoLossWin, AchievementList.WonInARow };
		for(int i=0; i<Tropies.Length; i++)
		{
			if(counts[i] == 0)
			{
				Tropies[i].SetToggleState("locked") ;
				countTxt[i].Text = "" ;
			}
			else
			{
				Tropies[i].SetToggleState("unlocked") ;
				countTxt[i].Text = "" + counts[i] ;
			}
		}
	}
	
	/// <summary>
	/// A tap toggles the trophy, so the states are set again before the feat's goal is shown.
	/// </summary>
	public void TropiesSelected( IUIObject Control )
	{
		UIStateToggleBtn TropyBtn = Control as UIStateToggleBtn ;
		
		SetFamePage() ;
		DescTxt.Text = Goals[(int) TropyBtn.Data] ;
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
				templatePage = (GameObject) Resources.Load("Prefabs/18_Shame");
				OpenPage = (GameObject) Instantiate(templatePage) ;
				OpenPage.name = "18_Shame";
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
