/*
 * Runs the bowling input. A segment speed meter fills and drains on a timer until LockSpeed
 * freezes it. For bowler types 1 and 2, an arrow then swings between 0 and ±60 degrees until
 * LockAngle stops it. Both values go to CONTROLLER, and GameModel is then told to bowl. When
 * BattingTeamIndex equals myTeamIndex, both values are rolled at random and locked at once.
 */
using UnityEngine;

[System.Serializable]
public class BatsmanDetails {
	/// <summary>
	/// Serializable holder of one batsman row's scorecard texts and highlight toggle.
	/// </summary>
	public UIStateToggleBtn Highlight;
	public SpriteText Name;
	public SpriteText Status;
	public SpriteText Runs;
	public SpriteText Balls;
	public SpriteText SR;
	public SpriteText Fours;
	public SpriteText Sixes;
	public SpriteText FOW;
}

[System.Serializable]
public class BowlingControls : MonoBehaviour {
	
	public static BowlingControls instance;
	public GameObject ArrowHolder;
	public UIStateToggleBtn Arrow;
	public UIStateToggleBtn blocker;
	public GameObject[] BaseObject;
	public UIStateToggleBtn[] SpeedMeter;
	
	private bool reachedMax = false;
	private int currentSpeed = 0;
	/// <summary>
	/// Delivery stage: 0 after activation, 1 once speed is locked, 2 once angle is locked.
	/// </summary>
	private int action = 0;
	private int endAngle = 0;
	
	protected void Awake() {
		Hide(true);
		instance = this;
	}
	
	public void addEventListener() {
		blocker.SetValueChangedDelegate(c => GameModel.instance.BlockerTapped());
	}
	
	public void HideBlocker() {	
		blocker.Hide(true);
	}
	
	public void ShowBlocker() {
		if(CONTROLLER.BowlingTeamIndex == CONTROLLER.myTeamIndex) {
			blocker.Hide(false);
			// When bowling, the blocker is placed but not drawn, so it catches taps unseen; the
			// taps reach BlockerTapped once addEventListener has run.
			blocker.gameObject.renderer.enabled = false;	
		} else
			blocker.Hide(true);
	}
	
	public void ResetSpeedOMeter() {
		Vector3 angles = ArrowHolder.transform.localEulerAngles;
		angles.z = 0;
		ArrowHolder.transform.localEulerAngles = angles;
		reachedMax = false;
		currentSpeed = 0;
		for(int i = 1 ; i<SpeedMeter.Length ; i++)
			SpeedMeter[i].Hide(true);
	}
	
	private void FadeOutAngle() {
		BaseObject[1].renderer.enabled = false;	
		BaseObject[2].renderer.enabled = false;	
		Arrow.gameObject.renderer.enabled = false;	
	}
	
	private void FadeInAngle() {
		BaseObject[1].renderer.enabled = true;	
		BaseObject[2].renderer.enabled = true;	
		Arrow.gameObject.renderer.enabled = true;	
	}
		
	public void ActivateBowlingControls() {
		PreviewScreen.instance.hideBtns(true);
		ResetSpeedOMeter();
		action = 0;

		if(CONTROLLER.BowlerType == 0)
			FadeOutAngle();
		else
			FadeInAngle();

		// Otherwise the meter ticks every 0.05 s from 0.1 s on, until LockSpeed cancels the
		// repeat.
		if(CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
			CalculateBowlingSpeed();
		else
			InvokeRepeating("AnimateSpeedOMeter" , 0.1f , 0.05f);
		
	}
	
	public void AnimateSpeedOMeter() {
		// Rising phase shows one segment per tick; with 5 segments, currentSpeed runs 0 to 6,
		// showing 0-4, then reachedMax flips.
		if(currentSpeed <= SpeedMeter.Length && reachedMax == false) {
			
			if(currentSpeed <  SpeedMeter.Length && currentSpeed >= 0) {
				SpeedMeter[currentSpeed].Hide(false);
			}

			currentSpeed++;

			if(currentSpeed > SpeedMeter.Length)
				reachedMax = true;

		} else if(currentSpeed >= 1 && reachedMax)   {
			
			currentSpeed--;
			
			if(currentSpeed < SpeedMeter.Length)
				SpeedMeter[currentSpeed].Hide(true);
			
			if(currentSpeed < 1)
				reachedMax = false;
			
		}
		
		if(currentSpeed == 0)
			SpeedMeter[currentSpeed].Hide(false);
	}
	
	private void CalculateBowlingSpeed() {
		int roll = Random.Range(0 , 10);

		int speed = 0;
		// About 80% of rolls exclude the top segment, since the integer max is exclusive: 5
		// segments give 0-3, else 0-4.
		if ( roll < 8 )
			speed = Random.Range(0 , SpeedMeter.Length - 1);
		else
			speed = Random.Range(0 , SpeedMeter.Length );

		for( int i = 0 ; i < SpeedMeter.Length ; i++) {
			if ( speed < i )
				SpeedMeter[i].Hide( true );
			else
				SpeedMeter[i].Hide( false );
		}
		currentSpeed = speed;
		
		LockSpeed();
	}
	
	public void LockSpeed(){
		action = 1;
		CONTROLLER.BowlingSpeed = currentSpeed;
		if(IsInvoking("AnimateSpeedOMeter")) CancelInvoke("AnimateSpeedOMeter");

		if(CONTROLLER.BowlerType == 0) {
			GameModel.instance.SendBowlingDataToGame();
		} else if((CONTROLLER.BowlerType == 1 && CONTROLLER.BowlerHand == "right") || (CONTROLLER.BowlerType == 2 && CONTROLLER.BowlerHand == "left")) {
			endAngle = -60;
			InitAngleOMeter();
		} else if((CONTROLLER.BowlerType == 2 && CONTROLLER.BowlerHand == "right") || (CONTROLLER.BowlerType == 1 && CONTROLLER.BowlerHand == "left")) {
			endAngle = 60;
			InitAngleOMeter();
		}
		
		PreviewScreen.instance.hideBtns(false);
	}
	
	
	public void InitAngleOMeter() {
		// Tweens ping-pong to endAngle and back to 0 via RotateToOpp, 0.5 s each, until LockAngle
		// stops them.
		if(CONTROLLER.BattingTeamIndex == CONTROLLER.myTeamIndex)
			CalculateBowlingAngle();
		else	
			iTween.RotateTo(ArrowHolder , iTween.Hash( "rotation" , new Vector3(0 , 0 , endAngle) , "islocal" , true , "time" , 0.5f , "oncomplete" , "RotateToOpp" , "oncompletetarget" , this.gameObject) );
		
	}
	
	public void RotateToOpp() {
		iTween.RotateTo(ArrowHolder , iTween.Hash( "rotation" , new Vector3(0 , 0 , 0) , "islocal" , true , "time" , 0.5f , "oncomplete" , "InitAngleOMeter" , "oncompletetarget" , this.gameObject) );
	}
	
	private void CalculateBowlingAngle() {
		int angle = Random.Range(0,endAngle);

		ArrowHolder.transform.eulerAngles = new Vector3(0 , 0 , angle );
		LockAngle();
	}
	
	public void LockAngle() {
		action = 2;
		iTween.Stop(ArrowHolder);
		float tAngle = ArrowHolder.transform.eulerAngles.z;

		if(tAngle >= 300)
			tAngle = 360 - tAngle;

		// Negative angles read back as 300-360 and are folded to 0-60, then scaled to 0-10; e.g.
		// 330 becomes 30, giving 30*100/60/10 = 5.
		CONTROLLER.BowlingAngle = Mathf.Abs(tAngle * 100 ) / 60 / 10;
		
		GameModel.instance.SendBowlingDataToGame();
	}
	
	public void Hide(bool hide) {
		if(hide) {
			
			gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
			
		} else	{
			
			gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
			
			// SHOWPOS supplies y and z; x is replaced by xOffSet.
			gameObject.transform.localPosition = new Vector3(CONTROLLER.xOffSet , gameObject.transform.localPosition.y , gameObject.transform.localPosition.z);
			
		}
	}
}
