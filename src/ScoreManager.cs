using UnityEngine;

// The "scoreManager" object: keeps the runs, fours and sixes that BoundaryController sends it.
public class ScoreManager : MonoBehaviour {
	public int runs, fours, sixes;
	void Run(int n){ runs += n; }
	void Four(int n){ fours += n; }
	void Six(int n){ sixes += n; }
}
