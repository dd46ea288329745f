using UnityEngine;

// The ball's contact and spin state that the pitch, stumps and boundary scripts read.
public class BallController : MonoBehaviour {
	public bool contact = false;
	public string contactStat = "";
	public string spinningStat = "";
}
