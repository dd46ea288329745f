using UnityEngine;

[System.Serializable]
public class TossPage : MonoBehaviour 
{
	public static TossPage instance ;
	
	public SpriteText TossTxt ;
	
	// 0 heads, 1 tails, 2 bat, 3 bowl, 4 on to the squad page.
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
	/// A fresh toss each time: only the call is offered until it is decided.
	/// </summary>
	public void ShowMe() 
	{
		TossTxt.Text = "CALL THE TOSS" ;
		ShowBtns(true, false, false) ;
		this.gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
	}
	
	public void HideMe()
	{
		this.gameObject.transform.localPosition = CONTROLLER.HIDEPOS ;
	}
	
	private void ShowBtns(bool call, bool choose, bool next)
	{
		MenuBtns[0].Hide(!call) ;
		MenuBtns[1].Hide(!call) ;
		MenuBtns[2].Hide(!choose) ;
		MenuBtns[3].Hide(!choose) ;
		MenuBtns[4].Hide(!next) ;
	}
	
	public void MenuSelected( IUIObject Control )
	{
		UIButton MenuBtn = Control as UIButton;
		
		if( MenuBtn.Data == null )
			return ;
		int id = (int)MenuBtn.Data ;
		
		if(id <= 1)
		{
			// The coin falls 0 heads or 1 tails; the loser of the call lets the opponent choose.
			if(Random.Range(0, 2) == id)
			{
				TossTxt.Text = "YOU WON THE TOSS" ;
				ShowBtns(false, true, false) ;
			}
			else
			{
				CONTROLLER.meFirstBatting = Random.Range(0, 2) ;
				TossTxt.Text = CONTROLLER.TeamList[CONTROLLER.opponentTeamIndex].teamName.ToUpper() + " WON THE TOSS AND CHOSE TO " + (CONTROLLER.meFirstBatting == 1 ? "BOWL" : "BAT") ;
				ShowBtns(false, false, true) ;
			}
		}
		else if(id <= 3)
		{
			CONTROLLER.meFirstBatting = (id == 2) ? 1 : 0 ;
			TossTxt.Text = "YOU CHOSE TO " + (id == 2 ? "BAT" : "BOWL") ;
			ShowBtns(false, false, true) ;
		}
		else
		{
			HideMe() ;
			SquadPage.instance.addEventListener() ;
			SquadPage.instance.ShowMe() ;
		}
	}
}
