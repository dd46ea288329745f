using UnityEngine;

[System.Serializable()]
public class BowlerController : MonoBehaviour
{
	private GroundController ballScript;//reference to GroundController script
	
	public void Start()
	{
		// Animation events assume GroundController.instance was set before this Start runs.
		ballScript=GroundController.instance;
	}
	
	public void TriggerCameraZoom()
	{
		ballScript.ZoomCameraToPitch();
	}
	
	public void FreezeTheBowlingSpot()
	{
		ballScript.FreezeTheBowlingSpot();
	}
	public void ReleaseTheBall()
	{
		ballScript.ReleaseTheBall();
	}
	public void HideBowler()
	{
		ballScript.ShowFielder10(true,false);
		ballScript.ShowBowler(false);
	}
}
