using UnityEngine;

/// <summary>
/// The player's career figures from UserProfileList, opened from the stats page.
/// </summary>
[System.Serializable]
public class ProfilePage : MonoBehaviour 
{
	// Matches played, won, lost, runs, balls faced, sixes, fours, runs given, balls bowled,
	// wickets, extras.
	public SpriteText[] ProfileTxt ;
	public UIButton[]  MenuBtns ;
	
	void Start() 
	{
		SetProfilePage() ;
		addEventListener() ;
	}
	
	private void SetProfilePage()
	{
		int[] figures = { UserProfileList.MatchesPlayed, UserProfileList.MatchesWon, UserProfileList.MatchesLost,
			UserProfileList.RunsScored, UserProfileList.BallsFaced, UserProfileList.Sixes, UserProfileList.Fours,
			UserProfileList.RunsGiven, UserProfileList.BallsBowled, UserProfileList.WicketsTaken, UserProfileList.ExtrasBowled };
		for (int i=0; i<ProfileTxt.Length; i++)
			ProfileTxt[i].Text = "" + figures[i] ;
	}
	
	/// <summary>
	/// Data index picks the target: 0 the stats page.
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
		GameObject templatePage = null;
		GameObject OpenPage = null;
		
		if( MenuBtn.Data != null )
		{
			HideMe() ;
			
			if(Equals(MenuBtn.Data, 0))
			{
				templatePage = (GameObject) Resources.Load("Prefabs/15_Stats");
				OpenPage = (GameObject) Instantiate(templatePage) ;
				OpenPage.name = "15_Stats";
				OpenPage.transform.localPosition = new Vector3(0, 0, 1);
			}
		}
	}
}
