/*
 * When the object named Ball enters this trigger after being hit, and its contactStat is "fOut" or
 * "sOut", it sends 4 or 6 runs plus a four or six count to the scoreManager object. It then spawns
 * a caption and asks GroundController to zoom to the jumbotron. On exit, the ball is slowed, and
 * OnClick can remove the caption four seconds later.
 */
using UnityEngine;
using System.Collections;

public class BoundaryController : MonoBehaviour {
	public BallController ballController;
	private GameObject appCaption;
	private bool isFour = false;
	private bool isSix = false;
	private bool clickable;
	
	void OnTriggerEnter(Collider other){
		// Because contact must be true, a ball arriving without being hit scores nothing; any
		// other contactStat sets neither flag.
		if (other.name=="Ball" && ballController.contact==true){
			if (ballController.contactStat=="fOut") {
				isFour=true;
				GameObject.Find("scoreManager").SendMessage("Run", 4);
				GameObject.Find("scoreManager").SendMessage("Four", 1);
				GoToJumboTron("four");
			} else if (ballController.contactStat=="sOut"){
				isSix=true;
				GameObject.Find("scoreManager").SendMessage("Run", 6);
				GameObject.Find("scoreManager").SendMessage("Six", 1);
				GoToJumboTron("six");
			}
		}
	}
	
	void OnTriggerExit(Collider other) {
		if (other.name=="Ball" && ballController.contact==true){
			// Example: a ball leaving at 20 units/s after a four continues at 2, and after a six
			// at 4.
			if (isFour==true){
				other.rigidbody.velocity = other.rigidbody.velocity/10;
			}
			if (isSix==true){
				other.rigidbody.velocity = other.rigidbody.velocity/5;
			}
		}
	}
	
	// USER FUNCTIONS /////
	
	void GoToJumboTron(string boundary){
		// Each boundary loads and spawns a new caption; a caption left from an earlier boundary
		// is destroyed first, so only one stands.
		GameObject caption = GameObject.Find("appCaption");
		if (caption != null) Destroy(caption);
		appCaption = Resources.Load("AppCaption") as GameObject;
		appCaption = Instantiate(appCaption) as GameObject;
		appCaption.name = "appCaption";
		StartCoroutine(ActivateClick());
		GroundController.instance.SendMessage("ZoomToJumbotron");
	}
	
	IEnumerator ActivateClick(){
		// Because clickable is set only after this wait, OnClick does nothing during the first
		// four seconds after the caption spawns.
		yield return new WaitForSeconds(4);
		clickable = true;
	}
	
	public void OnClick(){
		if (clickable==true){
			Destroy(appCaption);
			appCaption = null;
			Debug.Log("CLICKED");
		}
	}
}
