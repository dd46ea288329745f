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
	
	/// <summary>
	/// The scene opens on the page the last match named: 1 this menu, 10 to 13 the tournament's
	/// while it is under way (GameQuitted names the group after the tournament has ended too).
	/// </summary>
	void Start() 
	{
		addEventListener() ;
		if(CONTROLLER.currentPageIndex >= 10 && PlayerPrefs.HasKey("TournamentStageList"))
		{
			HideMe() ;
			TournamentPage.instance.ShowMe() ;
		}
	}
	
	/// <summary>
	/// Data index picks the target: 0 quick play, 1 tournament (its page while one is under way,
	/// else its setup), 2 stats.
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
				SetupPage.instance.ShowMe() ;
			}
			else if(Equals(MenuBtn.Data, 1))
			{
				CONTROLLER.PlayModeSelected = 1 ;
				if(PlayerPrefs.HasKey("TournamentStageList"))
					TournamentPage.instance.ShowMe() ;
				else
					SetupPage.instance.ShowMe() ;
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
}
