/*
 * Stages the batsmen intro for GroundController: it spawns the striker and non-striker models,
 * places and moves the intro camera, and switches which cameras and fielders are active.
 * UpdateBatsmanStatus scales every step by Time.deltaTime, so it expects a call each frame. It
 * checks isBatsmanEntry, isBatsmanExit and isIntro in that order, and the first one set decides
 * what moves. IntroOpeners, ZoomToBatsmanEntry and ZoomToBatsmanExit set those flags.
 * ShowBattingIntro, StartGameAfterIntro and IntroCompleted destroy the spawned models and clear
 * the flags.
 */
using UnityEngine;

public partial class GroundController : MonoBehaviour {
	
	#region Intro 
	
	public void IntroOpeners(){
		GameObject entryPrefab = Resources.Load("BatsmanEntry") as GameObject;

		// striker batting half way down the pitch - create a GO and delete it after intro is done
		Striker = Instantiate(entryPrefab) as GameObject;
		Striker.name = "Striker";
		GameObject renderTemp;
		// The Find path depends on the instance name set just above, so renaming Striker breaks
		// this lookup.
		renderTemp = GameObject.Find("Striker/Armature/batsman");
		renderTemp.renderer.material.mainTexture = Resources.Load("Uniform/"+battingTeam+"/rightBatsman") as Texture;
		
		Striker.transform.position = new Vector3(-67,0,-8);
		Striker.transform.eulerAngles = new Vector3(Striker.transform.eulerAngles.x,90,Striker.transform.eulerAngles.z); // eulerAngles to rotate object
		float batsmanLength = 0;
		int randomTime = 0;
		// The int overload excludes the upper bound, so this picks clip Entry0, Entry1 or Entry2.
		int strikerEntry = Random.Range(0,3);
		
		batsmanLength = Striker.animation["Entry"+strikerEntry].length;
		// The cast truncates the random start to whole seconds; for a 3.7 s clip the start is 0,
		// 1, 2 or 3.
		randomTime = (int) Random.Range(0f, batsmanLength);
		Striker.animation["Entry"+strikerEntry].time = randomTime;
		Striker.animation.Play("Entry"+strikerEntry);
		
		// non striker 
		NonStriker = Instantiate(entryPrefab) as GameObject;
		NonStriker.name = "NonStriker";
		NonStriker.transform.position = new Vector3(-65,0,-6);
		NonStriker.transform.eulerAngles = new Vector3(NonStriker.transform.eulerAngles.x,90,NonStriker.transform.eulerAngles.z);
		renderTemp = GameObject.Find("NonStriker/Armature/batsman");
		renderTemp.renderer.material.mainTexture = Resources.Load("Uniform/"+battingTeam+"/rightBatsman") as Texture;
		// non striker should have a different animation from that of striker
		int nonStrikerEntry = Random.Range(0,3);
		// With three clips, each reroll differs from the striker's with probability 2/3, so the
		// loop ends quickly.
		while (nonStrikerEntry==strikerEntry){
			nonStrikerEntry = Random.Range(0,3);	
		}
		batsmanLength = 0;
		randomTime = 0;
		batsmanLength = NonStriker.animation["Entry"+nonStrikerEntry].length;
		randomTime = (int) Random.Range(0f, batsmanLength);
		NonStriker.animation["Entry"+nonStrikerEntry].time = randomTime;
		NonStriker.animation.Play("Entry"+nonStrikerEntry);

		// init camera
		introCameraPivot.transform.eulerAngles = new Vector3(0,0,0);

		introCameraPivot.transform.eulerAngles = new Vector3(0,0,0);
		
		introCameraPivot.transform.eulerAngles = new Vector3(0,0,0);
		
		// Parenting to the pivot makes the pivot's rotation in UpdateBatsmanStatus swing the
		// camera round it, at the offset given by the local position.
		introCamera.transform.parent = introCameraPivot.transform;
		introCamera.transform.localPosition = new Vector3(115,80,0);
		introCamera.transform.localEulerAngles = new Vector3(40,-90,introCamera.transform.localEulerAngles.z);
		introCamera.fieldOfView = 40;
		// With isIntro true and both entry and exit flags false, UpdateBatsmanStatus takes its
		// orbiting branch.
		isIntro = true;
		moveCamera = false;
		
		isBatsmanEntry = false;
		isBatsmanExit = false;
		
		StrikerOnFocus = false;
		
		mainCamera.enabled = false;
		closeUpCamera.enabled = false;
		umpireCamera.enabled = false;
		introCamera.enabled = true;
		batsmanSkin.renderer.enabled = false;
		runnerSkin.renderer.enabled = false;
	}
	
	#region New Intro
	
	/// <summary>
	/// Reuses the Striker left by IntroOpeners when one exists, and builds a fresh one the same way
	/// otherwise, before attaching the camera to it.
	/// </summary>
	public void ZoomToBatsmanEntry(){
		isBatsmanEntry = true;
		if (batsmanExit!=null){
			Destroy(batsmanExit);
			batsmanExit = null;	
		}
		
		if (Striker==null){
			GameObject entryPrefab = Resources.Load("BatsmanEntry") as GameObject;
			Striker = Instantiate(entryPrefab) as GameObject;
			Striker.name = "Striker";
			Striker.transform.position = new Vector3(-67,0,-8);
			Striker.transform.eulerAngles = new Vector3(Striker.transform.eulerAngles.x,90,Striker.transform.eulerAngles.z);
			GameObject renderTemp;
			renderTemp = GameObject.Find("Striker/Armature/batsman");
			renderTemp.renderer.material.mainTexture = Resources.Load("Uniform/"+battingTeam+"/rightBatsman") as Texture;
			float batsmanLength = 0;
			int randomTime = 0;
			int strikerEntry = Random.Range(0,3);
			batsmanLength = Striker.animation["Entry"+strikerEntry].length;
			randomTime = (int) Random.Range(0f, batsmanLength);
			Striker.animation["Entry"+strikerEntry].time = randomTime;
			Striker.animation.Play("Entry"+strikerEntry);
		}
		
		// As a child of Striker, the camera follows the walking batsman at 5 units along his local
		// x and 2 units up.
		introCamera.transform.parent = Striker.transform;
		introCamera.transform.localPosition = new Vector3(5,2,0);
		introCamera.transform.localEulerAngles = new Vector3(0,-90,0);
		
		introCamera.transform.localEulerAngles = new Vector3(0,-90,0);
		
		introCamera.transform.localEulerAngles = new Vector3(0,-90,0);
		
		EnableFielders(false);
		
		isIntro = true;
		StrikerOnFocus = true;
		mainCamera.enabled = false;
		introCamera.enabled = true;
		closeUpCamera.enabled = false;
	}
	
	#endregion New Intro

	/// <summary>
	/// Spawns a separate exit model at x = -50 facing yaw 270, and puts the camera 4 units off it
	/// on z and 2 units up.
	/// </summary>
	public void ZoomToBatsmanExit(){
		moveCamera = false;
		isIntro = true;
		
		EnableFielders(false);
		
		mainCamera.enabled = false;
		closeUpCamera.enabled = false;
		rightSideCamera.enabled = false;
		leftSideCamera.enabled = false;
		previewCamera.enabled = false;
		umpireCamera.enabled = false;
		GameObject exitPrefab = Resources.Load("BatsmanExit") as GameObject;
		batsmanExit = Instantiate(exitPrefab) as GameObject;
		batsmanExit.name = "BatsmanExit";
		
		GameObject renderTemp;
		// The exit prefab names its textured part Armature/Bone, unlike the entry prefab's
		// Armature/batsman.
		renderTemp = GameObject.Find("BatsmanExit/Armature/Bone");
		renderTemp.renderer.material.mainTexture = Resources.Load("Uniform/"+battingTeam+"/rightBatsman") as Texture;
		batsmanExit.transform.position = new Vector3(-50, 0,-8);
		batsmanExit.transform.eulerAngles = new Vector3(batsmanExit.transform.eulerAngles.x,270,batsmanExit.transform.eulerAngles.z);
		introCamera.transform.position = new Vector3(-50, 2,-12);
		introCamera.transform.eulerAngles = new Vector3(0,0,introCamera.transform.eulerAngles.z);
		introCamera.fieldOfView = 40;
		introCamera.enabled = true;
		isBatsmanExit = true;
	}
	
	/// <summary>
	/// Entry moves both batsmen along +x at 2 units/s. Exit moves the exit model and the camera
	/// together along -x at 1.5 units/s, so the framing stays the same.
	/// </summary>
	public void UpdateBatsmanStatus(){
		if (isBatsmanEntry==true){
			// Only ZoomToBatsmanEntry sets isBatsmanEntry true, and it creates Striker when one is
			// missing.
			Vector3 temp = Striker.transform.position;
			temp.x = (Striker.transform.position.x + Time.deltaTime*2);
			Striker.transform.position = temp;
			if (NonStriker!=null){
				temp = NonStriker.transform.position;
				temp.x = (NonStriker.transform.position.x + Time.deltaTime*2);
				NonStriker.transform.position = temp;
			}
			// RotateToNonStriker and FocusToNonStriker toggle moveCamera; here the camera's local
			// z is changed, so it drifts along the striker's axes.
			if (moveCamera==true){
				temp = introCamera.transform.localPosition;
				temp.z = (introCamera.transform.localPosition.z + Time.deltaTime*2);
				introCamera.transform.localPosition = temp;
			}
		} else if (isBatsmanExit==true){
			Vector3 temp = batsmanExit.transform.position;
			temp.x = (batsmanExit.transform.position.x - Time.deltaTime*1.5f);
			batsmanExit.transform.position = temp;
			temp = introCamera.transform.position;
			temp.x = (introCamera.transform.position.x - Time.deltaTime*1.5f);
			introCamera.transform.position = temp;
		} else if (isIntro==true){
			// At 20 degrees per second about world up, one full orbit takes 18 seconds.
			introCameraPivot.transform.Rotate(Vector3.up*Time.deltaTime*20, Space.World);
			if (Striker!=null){
				Vector3 tempPos = Striker.transform.position;
				tempPos.x = (Striker.transform.position.x + Time.deltaTime*2);
				Striker.transform.position = tempPos;
			}
			if (NonStriker!=null){
				Vector3 tempPos = NonStriker.transform.position;
				tempPos.x = (NonStriker.transform.position.x + Time.deltaTime*2);
				NonStriker.transform.position = tempPos;
			}
		}
	}

	/// <summary>
	/// Leaves the intro camera on, unparented, but clears the intro flags and models; the close-up
	/// camera is unparented and reset for play.
	/// </summary>
	public void ShowBattingIntro(){
		
		playIntro = true;
		
		mainCamera.enabled = false;
		introCamera.enabled = true;
		closeUpCamera.enabled = false;
		
		EnableFielders(true);
		
		// Unparenting before Striker is destroyed keeps the cameras alive, since destroying a
		// GameObject also destroys its children.
		closeUpCamera.transform.parent = null;
		introCamera.transform.parent = null;
		closeUpCamera.transform.position = new Vector3(0,2,14);
		closeUpCamera.transform.eulerAngles = new Vector3(10,0,0);
		
		isBatsmanEntry = false;
		isBatsmanExit = false;
		
		if (batsmanExit!=null){
			Destroy(batsmanExit);
			batsmanExit = null;	
		}
		
		if (NonStriker!=null){
			Destroy(NonStriker);
			NonStriker = null;	
		}
		
		if (Striker!=null){
			Destroy(Striker);
			Striker = null;	
		}
		
		isIntro = false;
		
	}
	
	public void FocusToNonStriker(){
		moveCamera = false;
	}
	
	public void RotateToNonStriker(){
		moveCamera = true;
	}

	/// <summary>
	/// Performs the same teardown as ShowBattingIntro but leaves every camera's enabled state as it
	/// is.
	/// </summary>
	public void StartGameAfterIntro(){
		introCamera.transform.parent = null;
		EnableFielders(true);
		isBatsmanEntry = false;
		isBatsmanExit = false;
		
		if (batsmanExit!=null){
			Destroy(batsmanExit);
			batsmanExit = null;	
		}
		
		if (NonStriker!=null){
			Destroy(NonStriker);
			NonStriker = null;	
		}
		
		if (Striker!=null){
			Destroy(Striker);
			Striker = null;	
		}
		
		isIntro = false;
	}
	
	/// <summary>
	/// Performs the same teardown, then calls SkipIntro and hands the view from the intro camera to
	/// the main camera.
	/// </summary>
	public void IntroCompleted(){
		introCamera.transform.parent = null;
		
		isIntro = false;
		isBatsmanEntry = false;
		isBatsmanExit = false;

		if (batsmanExit!=null){
			Destroy(batsmanExit);
			batsmanExit = null;	
		}
		
		if (NonStriker!=null){
			Destroy(NonStriker);
			NonStriker = null;	
		}
		
		if (Striker!=null){
			Destroy(Striker);
			Striker = null;	
		}
		
		SkipIntro();
		
		introCamera.enabled = false;
		mainCamera.enabled = true;
		
		EnableFielders(true);
		
	}
	
	#endregion Intro
	
	/// <summary>
	/// Null entries in fielder are skipped. The batsman skin is shown whatever the flag, while the
	/// runner skin follows it.
	/// </summary>
	void EnableFielders(bool enable){
		for (int i = 0; i<fielder.length; i++){
			if (fielder[i]!=null){
				GameObject fielderObject = fielder[i] as GameObject;
				fielderObject.SetActiveRecursively(enable);
			}
		}
		batsmanSkin.renderer.enabled = true;
		runnerSkin.renderer.enabled = enable;
	}
}
