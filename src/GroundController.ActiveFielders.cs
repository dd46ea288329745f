/*
 * Picks, for each ball hit, which fielders react and how, and later sets the fielders celebrating.
 * SetActiveFielders scans fielders 1 to noOfFielders against ballAngle. It fills
 * activeFielderNumber and activeFielderAction in step, one entry per fielder within the angle
 * limit. It also sets fielderToCatchTheBall, the chase-point objects and
 * shortestBallPickupDistance, which other members read. makeFieldersToCelebrate plays the appeal
 * animation on every fielder except the one passed in.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class GroundController : MonoBehaviour
{
    public virtual void SetActiveFielders()
    {
        // Only fielders whose angular gap to the ball line is under 25 degrees are made active;
        // the others keep their state and only get fielderBallDiffInAngle updated.
        var limitAngle = 25f;
        float fielderBallAngle;
        var shortestCatchTime = 100f;
        // Both lists and the chosen catcher are reset on each call, so results never carry over
        // from a previous ball.
        fielderToCatchTheBall = null;
        activeFielderNumber.Clear();
        activeFielderAction.Clear();
        var angleOfFielder = 0f;
        var fielderNumber = 0;
        var distanceToChase = 0f;
        fielderNumber = 1;
        // Fielder arrays are indexed from 1, so index 0 is never read.
        while (fielderNumber <= noOfFielders)
        {
            angleOfFielder = RuntimeServices.UnboxSingle(fielderAngle[fielderNumber]);
            distanceToChase = RuntimeServices.UnboxSingle(fielderDistance[fielderNumber]);
            fielderBallAngle = Mathf.Abs(ballAngle - angleOfFielder);
            // Wraps the gap into 0..180. For example, with ball 350 and fielder 10, the raw gap is
            // 340, and the first branch gives 360 + 10 - 350 = 20.
            if (fielderBallAngle > 180)
            {
                if (ballAngle > angleOfFielder)
                {
                    fielderBallAngle = (360 + angleOfFielder) - ballAngle;
                }
                else
                {
                    fielderBallAngle = (360 - angleOfFielder) + ballAngle;
                }
            }
            fielderBallDiffInAngle[fielderNumber] = fielderBallAngle;
            if (fielderBallAngle < limitAngle)
            {
                activeFielderNumber.Push(fielderNumber);
                var fielderObject = fielder[fielderNumber] as GameObject;
                fielderObject.animation.Play("run");
                var runClipLength = fielderObject.animation["run"].length;
                // A random start time keeps several running fielders from moving in lockstep.
                fielderObject.animation["run"].time = UnityEngine.Random.Range(0, runClipLength);
                var catchingSpotDistance = Vector3.Distance(fielderObject.transform.position, ballCatchingSpot.transform.position);
                var fielderCatchTime = catchingSpotDistance / fielderSpeed;
                var ballCatchTime = (ballTimingFirstBounceDistance - ballPreCatchingDistance) / horizontalSpeed;
                // A fielder who cannot reach ballCatchingSpot before the ball does chases it along
                // the ground; otherwise they try for the catch.
                if (fielderCatchTime >= ballCatchTime)
                {
                    // Writing at index length appends, so each action lines up by position with
                    // the number pushed onto activeFielderNumber.
                    activeFielderAction[activeFielderAction.length] = "goForChase";
                    // y is the fielder's perpendicular offset from the ball line and x is their
                    // projection along it, so x = distance·cos(gap). For distance 50 and a gap of
                    // 10 degrees, y ≈ 8.68 and x ≈ 49.24.
                    var yofCatchedBall = Mathf.Sin(fielderBallAngle * DEG2RAD) * distanceToChase;
                    var xofCatchedBall = Mathf.Sqrt(Mathf.Pow(RuntimeServices.UnboxSingle(fielderDistance[fielderNumber]), 2) - Mathf.Pow(yofCatchedBall, 2));
                    // The chase point sits x units from ballTimingOrigin along the ball direction,
                    // with cos on the x axis and sin on the z axis.
                    var ballCatchingSpot_x = ballTimingOrigin.transform.position.x + (xofCatchedBall*Mathf.Cos(ballAngle * DEG2RAD));
                    var ballCatchingSpot_z = ballTimingOrigin.transform.position.z + (xofCatchedBall * Mathf.Sin(ballAngle * DEG2RAD));
                    GameObject fielderChaseObject = null;
                    fielderChaseObject = fielderChasePoint[fielderNumber] as GameObject;
                    fielderChaseObject.transform.position = new Vector3(ballCatchingSpot_x, 0, ballCatchingSpot_z);
                    var catchingSpotIsInGround = false;
                    // A projection short of the first bounce is pushed out to the bounce distance.
                    // It is then pulled back 2 units at a time until it lies within groundRadius
                    // of the ground centre. The timing search below is then skipped for this
                    // fielder.
                    if (xofCatchedBall < ballTimingFirstBounceDistance)
                    {
                        xofCatchedBall = ballTimingFirstBounceDistance;
                        ballCatchingSpot_x = ballTimingOrigin.transform.position.x + (xofCatchedBall * Mathf.Cos(ballAngle * DEG2RAD));
                        ballCatchingSpot_z = ballTimingOrigin.transform.position.z + (xofCatchedBall * Mathf.Sin(ballAngle * DEG2RAD));
                        fielderChaseObject.transform.position = new Vector3(ballCatchingSpot_x, fielderChaseObject.transform.position.y, ballCatchingSpot_z);
                        GameObject chasePoint = null;
                        chasePoint = (GameObject)fielderChasePoint[fielderNumber];
                        while (DistanceBetweenTwoVector2(groundCenterPoint, chasePoint) > groundRadius)
                        {
                            xofCatchedBall = xofCatchedBall - 2;
                            ballCatchingSpot_x = ballTimingOrigin.transform.position.x + (xofCatchedBall * Mathf.Cos(ballAngle * DEG2RAD));
                            ballCatchingSpot_z = ballTimingOrigin.transform.position.z + (xofCatchedBall * Mathf.Sin(ballAngle * DEG2RAD));
                            fielderChaseObject.transform.position = new Vector3(ballCatchingSpot_x, fielderChaseObject.transform.position.y, ballCatchingSpot_z);
                        }
                        catchingSpotIsInGround = true;
                    }
                    // Ball travel time is measured to a point ballLandingHorizontalDist short of
                    // the chase spot.
                    var ballLandingHorizontalDist = 9 / animationFPS * horizontalSpeed;
                    var chaseDistance = Vector3.Distance(fielderObject.transform.position, fielderChaseObject.transform.position);
                    var fielderChaseTime = chaseDistance/fielderSpeed;
                    var ballChaseTime = (xofCatchedBall - ballLandingHorizontalDist)/horizontalSpeed;
                    if (!catchingSpotIsInGround)
                    {
                        // When the fielder would arrive early, the spot moves 1 unit toward the
                        // origin until the fielder is no longer early. The step back out by 1
                        // below restores the last spot where the fielder still arrived first.
                        if (fielderChaseTime < ballChaseTime)
                        {
                            while (fielderChaseTime < ballChaseTime)
                            {
                                xofCatchedBall = xofCatchedBall - 1;
                                ballCatchingSpot_x = ballTimingOrigin.transform.position.x + (xofCatchedBall * Mathf.Cos(ballAngle * DEG2RAD));
                                ballCatchingSpot_z = ballTimingOrigin.transform.position.z + (xofCatchedBall * Mathf.Sin(ballAngle * DEG2RAD));
                                fielderChaseObject.transform.position = new Vector3(ballCatchingSpot_x, fielderChaseObject.transform.position.y, ballCatchingSpot_z);
                                chaseDistance = Vector3.Distance(fielderObject.transform.position, fielderChaseObject.transform.position);
                                fielderChaseTime = chaseDistance/fielderSpeed;
                                ballChaseTime = (xofCatchedBall - ballLandingHorizontalDist)/horizontalSpeed;
                            }
                            xofCatchedBall = xofCatchedBall + 1;
                            ballCatchingSpot_x = ballTimingOrigin.transform.position.x + (xofCatchedBall * Mathf.Cos(ballAngle * DEG2RAD));
                            ballCatchingSpot_z = ballTimingOrigin.transform.position.z + (xofCatchedBall * Mathf.Sin(ballAngle * DEG2RAD));
                            fielderChaseObject.transform.position = new Vector3(ballCatchingSpot_x, fielderChaseObject.transform.position.y, ballCatchingSpot_z);
                        }
                        else
                        {
                            GameObject chasePoint = null;
                            chasePoint = (GameObject)fielderChasePoint[fielderNumber];
                            // When the fielder would arrive late, the spot moves outward 1 unit at
                            // a time. This stops once the fielder arrives on time or the spot
                            // nears the ground edge, 3 units inside groundRadius.
                            while (fielderChaseTime > ballChaseTime && DistanceBetweenTwoVector2(groundCenterPoint, chasePoint) < groundRadius - 3)
                            {
                                xofCatchedBall = xofCatchedBall + 1;
                                ballCatchingSpot_x = ballTimingOrigin.transform.position.x + (xofCatchedBall * Mathf.Cos(ballAngle * DEG2RAD));
                                ballCatchingSpot_z = ballTimingOrigin.transform.position.z + (xofCatchedBall * Mathf.Sin(ballAngle * DEG2RAD));
                                fielderChaseObject.transform.position = new Vector3(ballCatchingSpot_x, fielderChaseObject.transform.position.y, ballCatchingSpot_z);
                                chaseDistance = Vector3.Distance(fielderObject.transform.position, fielderChaseObject.transform.position);
                                fielderChaseTime = chaseDistance/fielderSpeed;
                                ballChaseTime = (xofCatchedBall - ballLandingHorizontalDist)/horizontalSpeed;
                            }
                        }
                    }
                    // Only chase spots beyond the first bounce can lower
                    // shortestBallPickupDistance, so it tracks the nearest pickup point across all
                    // chasers.
                    if (xofCatchedBall > ballTimingFirstBounceDistance)
                    {
                        if ((xofCatchedBall < shortestBallPickupDistance))
                        {
                            shortestBallPickupDistance = xofCatchedBall;
                        }
                    }
                }
                else
                {
                    activeFielderAction[activeFielderAction.length] = "goForCatch";
                    // shortestCatchTime starts at 100, so the first catcher found has
                    // any time under 100 and the fastest catcher wins. shortestBallPickupDistance
                    // is set to the bounce distance each time a new catcher is chosen.
                    if (fielderCatchTime < shortestCatchTime)
                    {
                        shortestCatchTime = fielderCatchTime;
                        fielderToCatchTheBall = fielderObject;
                        shortestBallPickupDistance = ballTimingFirstBounceDistance;
                    }
                }
            }
            fielderNumber++;
        }
    }

    public virtual void makeFieldersToCelebrate(GameObject fielderToAvoid)
    {
        var i = 0;
        GameObject fielderObject = null;
        i = 1;
        while (i <= noOfFielders)
        {
            fielderObject = fielder[i] as GameObject;
            if (fielderObject != fielderToAvoid)
            {
                fielderObject.animation.Play("appeal");
                // Each celebrating fielder gets a random appeal speed between 1.3 and 2.3 so they
                // don't move in unison.
                fielderObject.animation["appeal"].speed = (1.30f + UnityEngine.Random.Range(0f, 1f));
            }
            i++;
        }
    }
}
