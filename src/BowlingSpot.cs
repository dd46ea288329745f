using UnityEngine;

/// <summary>
/// The marker of the spot where the ball will pitch. GroundController moves the spot; the marker
/// shows while the spot is placed, holds still once frozen and goes when the ball reaches the bat.
/// </summary>
public class BowlingSpot : MonoBehaviour {
	public bool frozen;
	
	public void ShowBowlingSpot() {
		frozen = false;
		renderer.enabled = true;
	}
	
	public void FreezeBowlingSpot() {
		frozen = true;
	}
	
	public void HideBowlingSpot() {
		renderer.enabled = false;
	}
}
