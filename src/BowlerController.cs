/*
 * Forwards each bowler action to the shared GroundController instance captured in Start, so a call
 * made before Start has run finds no controller.
 */
using UnityEngine;

[System.Serializable()]
public class BowlerController : MonoBehaviour
{
	private GroundController groundController;//reference to GroundController script
	
	public void Start()
	{
		groundController=GroundController.instance;
	}
	
	public void TriggerCameraZoom()
	{
		groundController.ZoomCameraToPitch();
	}
	
	public void FreezeTheBowlingSpot()
	{
		groundController.FreezeTheBowlingSpot();
	}
	public void ReleaseTheBall()
	{
		groundController.ReleaseTheBall();
	}
	public void HideBowler()
	{
		groundController.ShowFielder10(true,false);
		groundController.ShowBowler(false);
	}
}
