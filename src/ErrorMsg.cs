/*
 * Shows a message with an OK button. OK destroys the whole message object, so each one is shown
 * only once.
 */
using UnityEngine;

[System.Serializable]
public class ErrorMsg : MonoBehaviour 
{
	public SpriteText ErrorTxt ;
	public UIButton OkBtn ;
	
	void Start() 
	{
		OkBtn.SetValueChangedDelegate(OkSelected);
	}
	
	public void DisplayError(string msg) 
	{
		ErrorTxt.Text = msg ;
	}
	
	public void OkSelected( IUIObject Control )
	{
		Destroy(this.gameObject) ;
	}
}
