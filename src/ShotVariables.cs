using System.Collections;

/// <summary>
/// For each shot: how far from the release the ball is met (OptimalShotLength) and the clip
/// frame at which the bat meets it (OptimalShotFrame). Back-foot shots meet the ball later.
/// </summary>
public class ShotVariables {
	public static Hashtable optimalShotTable = Table(
		"defense", 17.2f, 10, "backFootDefenseHighBall", 17.6f, 10, "frontFootOffSideDefense", 17.0f, 10,
		"straightDrive", 17.0f, 12, "backFootStraightDrive", 17.6f, 12, "loftStraight", 17.0f, 14,
		"offDrive", 17.0f, 12, "backFootOffDrive", 17.6f, 12, "loftOffSide", 17.0f, 14,
		"coverDrive", 17.0f, 12, "insideOutCoverDrive", 17.0f, 13, "extraCoverDrive", 17.0f, 12,
		"frontFootOffDrive", 17.0f, 12, "squareDrive", 17.3f, 12, "lateSquareDrive", 17.5f, 12,
		"squareCut", 17.6f, 11, "lateCut", 17.8f, 11, "lateCutLowHeight", 17.8f, 11, "reverseSweep", 17.2f, 14,
		"onDrive", 17.0f, 12, "backFootOnDrive", 17.6f, 12, "loftLegSide", 17.0f, 14,
		"pullShot", 17.6f, 11, "hookShot", 17.6f, 11, "powerfulSweepShot", 17.2f, 14,
		"legGlance", 17.5f, 10, "legGlanceYorkerLength", 17.3f, 10, "sweep", 17.2f, 14, "paddleSweep", 17.2f, 12);
	
	static Hashtable Table(params object[] shots) {
		Hashtable table = new Hashtable();
		for(int i=0; i<shots.Length; i+=3) {
			table[shots[i]+"OptimalShotLength"] = shots[i+1];
			table[shots[i]+"OptimalShotFrame"] = shots[i+2];
		}
		return table;
	}
}
