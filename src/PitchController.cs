/*
 * When the ball touches the pitch with spinningStat "left" or "right", its x speed changes by 2
 * once. The stat then becomes "settled", so later contacts leave the speed alone.
 */
using UnityEngine;

public class PitchController : MonoBehaviour {
	public BallController ballController;
	void OnTriggerEnter(Collider other){
		if (other.name=="Ball"){
			if (ballController.spinningStat=="left"){
				Vector3 tempVelocity = other.rigidbody.velocity;
				// Left increases the sideways magnitude and right reduces it: x = 3 becomes 5 or
				// 1, and x = -3 becomes -5 or -1.
				if (tempVelocity.x>0){
					tempVelocity.x = tempVelocity.x + 2f;
				} else {
					tempVelocity.x = tempVelocity.x - 2f;
				};
				other.rigidbody.velocity = tempVelocity;
				ballController.spinningStat="settled";
			} else if (ballController.spinningStat=="right"){
				Vector3 tempVelocity = other.rigidbody.velocity;
				if (tempVelocity.x>0){
					tempVelocity.x = tempVelocity.x - 2f;
				} else {
					tempVelocity.x = tempVelocity.x + 2f;
				};
				other.rigidbody.velocity = tempVelocity;
				ballController.spinningStat="settled";
			}
		}
	}
}
