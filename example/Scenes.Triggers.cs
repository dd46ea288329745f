// The ground's trigger objects: the pitch, the striker's stumps and the boundary with their scripts, the
// "scoreManager" object, and the boundary's caption prefab.
using UnityEngine;

public static partial class Scenes
{
	// GroundController's groundRadius: the boundary stands just outside it.
	const float GroundRadius = 65;

	static void BuildTriggers(GameObject ball)
	{
		GroundController gc = ball.GetComponent<GroundController>();
		BallController bc = ball.AddComponent<BallController>();
		// GroundController moves the ball, not its velocity; a solid ball so that the stumps collide with it.
		ball.rigidbody.isKinematic = true;
		ball.collider.isTrigger = false;
		Add<ScoreManager>("scoreManager");

		// The pitch: a thin trigger whose top is 2 cm above the ground, from stumps to stumps.
		Vector3 s2 = gc.stump2.transform.position, s1 = gc.stump1.transform.position;
		PitchController pitch = Add<PitchController>("Pitch", null, 0, 0, (s1.z + s2.z) / 2);
		Box(pitch.gameObject, 0, -0.24f, 0, 3.05f, 0.52f, s1.z - s2.z);
		pitch.ballController = bc;

		// The striker's stumps: solid, just inside GroundController's Stump1Collider so that its ray finds
		// that one first; a kinematic ball collides only with a body that has a rigidbody.
		StumpController stumps = Add<StumpController>("Stumps", null, s1.x, 0, s1.z);
		Box(stumps.gameObject, 0, 0.355f, 0, 0.22f, 0.71f, 0.04f);
		stumps.collider.isTrigger = false;
		stumps.gameObject.AddComponent<Rigidbody>();
		stumps.ballController = bc;
		stumps.groundController = gc;

		// The boundary: twelve upright slabs round the ground's centre, a dodecagon whose sides touch a circle
		// 0.1 outside groundRadius and reach 6 further, past the fence, which is 4 outside it.
		Vector3 centre = gc.groundCenterPoint.transform.position;
		for (int i = 0; i < 12; i++)
		{
			GameObject slab = Obj("Boundary" + i, null, centre.x, 0, centre.z);
			slab.transform.eulerAngles = new Vector3(0, i * 30, 0);
			Box(slab, 0, 29, GroundRadius + 3.1f, 2 * (GroundRadius + 0.1f) * Mathf.Tan(15 * Mathf.Deg2Rad), 60, 6);
			slab.AddComponent<BoundaryController>().ballController = bc;
		}
	}

	static void RegisterTriggerPrefabs()
	{
		// The caption stands where the stadium's big screen is, behind the bowler's end.
		Resources.RegisterPrefab("AppCaption", () => Obj("AppCaption", null, 0, 25, -80));
	}
}
