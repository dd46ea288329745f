/*
 * When the object named Ball collides with it, it logs a message and has groundController run
 * ZoomCameraToUmpire.
 */
using UnityEngine;

public class StumpController : MonoBehaviour {
	
	public BallController ballController;
	public GroundController groundController;
	
	void OnCollisionEnter(Collision c){
		if (c.collider.name=="Ball"){
			print("BOWLED! BOWLED! BOWLED! orrrr....LBW  + " + c.collider.name);
			groundController.SendMessage("ZoomCameraToUmpire");
		}
	}
}
