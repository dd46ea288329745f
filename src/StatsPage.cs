/*
 * Stats screen whose menu buttons are tagged on Start with their array index as Data. Each press
 * closes the page and opens the next screen: 0 shows MainMenu, while 1 and 2 instantiate the
 * "16_Profile" and "17_Fame" prefabs at z = 1.
 */
using UnityEngine;

[System.Serializable]
public class StatsPage : MonoBehaviour 
{
	public UIButton[]  MenuBtns ;
	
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
			// Destroy is deferred to the end of the frame, so the branch below still runs after
			// HideMe. Indices above 2 only close the page.
			HideMe() ;
			
			if(Equals(MenuBtn.Data, 0))
				MainMenu.instance.ShowMe() ;
			
			else if(Equals(MenuBtn.Data, 1))
			{
				templatePage = (GameObject) Resources.Load("Prefabs/16_Profile");
				OpenPage = (GameObject) Instantiate(templatePage) ;
				OpenPage.name = "16_Profile";
				OpenPage.transform.localPosition = new Vector3(0, 0, 1);
			}
			else if(Equals(MenuBtn.Data, 2))
			{
				templatePage = (GameObject) Resources.Load("Prefabs/17_Fame");
				OpenPage = (GameObject) Instantiate(templatePage) ;
				OpenPage.name = "17_Fame";
				OpenPage.transform.localPosition = new Vector3(0, 0, 1);
			}
		}
	}
}
