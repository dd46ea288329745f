/*
 * Drives the bowler fielder (fielder10) through a string-keyed state machine in fielder10Action,
 * and is meant to be called repeatedly, since the running step moves by Time.deltaTime. After a
 * defensive shot, or a ball on the pads with no lbw appeal, the bowler runs to the ball, picks it
 * up, turns toward stump1 and reports the ball through interfaceConnector.UpdateCurrentBall. After
 * any other successful shot he is tweened to a spot by the stumps, whose completion message
 * targets the ball object, and then waits to collect the throw, possibly stumping for a run out
 * that is shown from the umpire camera. A separate lbwAppeal path moves the umpire camera, plays
 * the umpire's decision and reports the ball. Each path ends by setting fielder10Action to an
 * empty string, which no branch matches, so the method then does nothing until another caller sets
 * a new state.
 */
using UnityEngine;
using System.Collections;

public partial class GroundController : MonoBehaviour
{
    public virtual void ActivateBowler()
    {
        // Because && binds tighter than ||, this reads as (canActivateBowler and a defensive shot
        // and shotSuccess) or (ballStatus is "onPads" and no lbwAppeal), so the on-pads case does
        // not check canActivateBowler. While it holds, this branch handles idle, run,
        // pickupAttempt, pickedup and end itself, so the later "end" branch is reached only once
        // it stops holding.
        if (canActivateBowler == true && ((shotPlayed == "defense" || shotPlayed == "backFootDefenseHighBall" || shotPlayed == "frontFootOffSideDefense") && ballStatus == "shotSuccess" || ballStatus == "onPads" && !lbwAppeal))
        {
            if (fielder10Action == "idle")
            {
                fielder10Action = "run";
                fielder10.animation.CrossFade("run");
            }

            if (fielder10Action == "run")
            {
                float theAngle = AngleBetweenTwoGameObjects(fielder10, ball);
                // theAngle is in degrees and is converted with DEG2RAD; x moves by cos and z by
                // sin times fielderSpeed times the frame time. For example, an angle of 0 moves
                // the fielder only along +x, by fielderSpeed * Time.deltaTime.
                float tempPos = fielder10.transform.position.x + Mathf.Cos(theAngle * DEG2RAD) * fielderSpeed * Time.deltaTime;
                Vector3 fielderPosition = fielder10.transform.position;
                fielderPosition.x = tempPos;
                fielder10.transform.position = fielderPosition;

                tempPos = fielder10.transform.position.z + Mathf.Sin(theAngle * DEG2RAD) * fielderSpeed * Time.deltaTime;
                fielderPosition = fielder10.transform.position;
                fielderPosition.z = tempPos;
                fielder10.transform.position = fielderPosition;
                // Aiming at the ball's ground point with y set to 0 turns the fielder toward the
                // ball without tilting him.
                fielder10.transform.LookAt(new Vector3(ball.transform.position.x, 0, ball.transform.position.z));

                if (DistanceBetweenTwoVector2(fielder10, ball) < 1)
                {
                    fielder10Action = "pickupAttempt";
                    fielder10.animation.CrossFade("lowCatch");
                    // Speed 5 plays the pickup clip fast while closing on the ball; the speed goes
                    // back to 1 once the ball is taken.
                    fielder10.animation["lowCatch"].speed = 5;
                }
            }
            else if (fielder10Action == "pickupAttempt")
            {
                float frameCount = 16;
                // Sixteen frames converted to seconds; at an animationFPS of 30 that is about 0.53
                // s into the lowCatch clip, after which the ball counts as in hand.
                float time = frameCount / animationFPS;
                if (time < fielder10.animation["lowCatch"].time)
                {
                    fielder10Action = "pickedup";
                    fielder10Ball.renderer.enabled = true;
                    fielder10.animation["lowCatch"].speed = 1;
                    // The real ball is hidden and the fielder's own ball mesh shown, and the ball
                    // and the other fielders are paused, so the pickup looks continuous.
                    ShowBall(false);
                    pauseTheBall = true;
                    stopTheFielders = true;
                }
            }
            else if (fielder10Action == "pickedup")
            {
                // Waits for the lowCatch state's time to read 0, which the code takes as the clip
                // having ended.
                if (fielder10.animation["lowCatch"].time == 0)
                {
                    // Adds 90 degrees to the angle toward stump1 before the 0.2 s iTween turn.
                    float theFielderAngle = AngleBetweenTwoGameObjects(fielder10, stump1) + 90;
                    iTween.RotateTo(fielder10, new Hashtable { { "y", theFielderAngle }, { "time", 0.2f } });
                    fielder10.animation.Play("idle");
                    stayStartTime = Time.time;
                    fielder10Action = "end";
                }
            }
            else if (fielder10Action == "end")
            {
                // Waits timeBetweenBalls minus half a second; with timeBetweenBalls 2 the ball is
                // reported 1.5 s after the fielder stood idle.
                if (stayStartTime - 0.5f + timeBetweenBalls < Time.time)
                {
                    fielder10Action = string.Empty;

                    // The three calls differ only in their first and fourth arguments, chosen by
                    // the noBall and freeHit flags.
                    if (interfaceConnector != null)
                        if (noBall == true)
                            interfaceConnector.UpdateCurrentBall(0, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else if (freeHit == true)
                            interfaceConnector.UpdateCurrentBall(1, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else if (!noBall && !freeHit)
                            interfaceConnector.UpdateCurrentBall(1, 1, 0, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                }
            }
        }
        else if (canActivateBowler == true && ballStatus == "shotSuccess" && shotPlayed != "defense" && shotPlayed != "backFootDefenseHighBall" && shotPlayed != "frontFootOffSideDefense" && fielder10Action == "idle")
        {
            fielder10.animation.CrossFade("run");
            // The checks run in order: 30 to 150 degrees goes straight; otherwise a ball behind
            // the fielder in z goes straightDown at any angle, before the off-side and leg-side
            // ranges are tried. For example, ballAngle 200 with the ball at a lower z gives
            // straightDown, not offSide.
            if (ballAngle >= 30 && ballAngle <= 150)
            {
                postBattingStumpFielderDirection = "straight";
                // On arrival iTween sends EnableFielder10ToCollectBall to the ball object, given
                // as oncompletetarget.
                iTween.MoveTo(fielder10, new Hashtable { { "position", fielderStraightBallStumping.transform.position },
                    { "time", 1f },
                    { "easetype", "linear" },
                    { "oncomplete", "EnableFielder10ToCollectBall" },
                    { "oncompletetarget", ball } });

                fielder10.transform.LookAt(fielderStraightBallStumping.transform);
            }
            else if (ball.transform.position.z < fielder10.transform.position.z)
            {
                postBattingStumpFielderDirection = "straightDown";
                iTween.MoveTo(fielder10, new Hashtable { { "position", stump2Crease.transform.position },
                    { "time", 0.7f },
                    { "easetype", "linear" },
                    { "oncomplete", "EnableFielder10ToCollectBall" },
                    { "oncompletetarget", ball } });

                fielder10.transform.LookAt(stump2Crease.transform);

            }
            else if (ballAngle > 150 && ballAngle < 270)
            {
                postBattingStumpFielderDirection = "offSide";
                iTween.MoveTo(fielder10, new Hashtable { { "position", fielderOffSideBallStumping.transform.position },
                    { "time", 1f },
                    { "easetype", "linear" },
                    { "oncomplete", "EnableFielder10ToCollectBall" },
                    { "oncompletetarget", ball } });

                fielder10.transform.LookAt(fielderOffSideBallStumping.transform);
            }
            else
            {
                // Covers the angles left over: below 30, and 270 or more.
                postBattingStumpFielderDirection = "legSide";
                iTween.MoveTo(fielder10, new Hashtable { { "position", fielderLegSideBallStumping.transform.position },
                    { "time", 1f },
                    { "easetype", "linear" },
                    { "oncomplete", "EnableFielder10ToCollectBall" },
                    { "oncompletetarget", ball } });
                fielder10.transform.LookAt(fielderLegSideBallStumping.transform);
            }

            // No branch here matches this value, so the fielder is left to the tween until
            // EnableFielder10ToCollectBall sets waitForBall.
            fielder10Action = "goToNonStickerStump";
        }
        else if (fielder10Action == "waitForBall")
        {
            // Both checks run each call, so a wicket after a boundary still switches the clip to
            // appeal.
            if (ballOnboundaryLine == true)
            {
                fielder10.animation.CrossFade("idle");
                fielder10Action = "finish";
            }
            if (ballResult == "wicket")
            {
                fielder10.animation.Play("appeal");
                fielder10Action = "finish";
            }
        }
        else if (fielder10Action == "waitToCollect")
        {
            float frameCount = 7;
            // This is the distance the ball covers in seven animation frames, so the collect clip
            // starts early enough to meet the ball. At 30 FPS and a horizontalSpeed of 15 it is
            // 7/30*15 = 3.5 units.
            float reachDistance = frameCount / animationFPS * horizontalSpeed;
            if (DistanceBetweenTwoVector2(ball, fielder10) < reachDistance)
            {
                // Running is turned off here, before a run-out or a plain collection is chosen.
                canTakeRun = false;

                if (interfaceConnector != null)
                    interfaceConnector.EnableRun(false);

                if (runOut == true)
                {
                    if (interfaceConnector != null)
                    {
                        interfaceConnector.PlayGameSound("Cheer");
                        interfaceConnector.PlayGameSound("Bowled");
                    }
                    fielder10.animation.Play("collectAndStump");
                    // The appeal clip is queued to play once the collect-and-stump clip ends.
                    fielder10.animation.PlayQueued("appeal");
                    fielder10Action = "collectTheThrowAndStump";
                }
                else if (runOut == false)
                {
                    fielder10.animation.Play("collectAndStand");
                    fielder10Action = "collectTheThrow";
                }
            }
        }
        else if ((fielder10Action == "collectTheThrow" || fielder10Action == "collectTheThrowAndStump"))
        {
            if (DistanceBetweenTwoVector2(ball, fielder10) < 1)
            {
                // Clearing ballStatus stops the first two branches from matching again, since both
                // test ballStatus.
                ballStatus = string.Empty;
                pauseTheBall = true;
                fielder10Ball.renderer.enabled = true;
                ShowBall(false);

                if (fielder10Action == "collectTheThrow")
                {
                    // Random.Range with ints returns 1 to 9, so "> 2" passes 7 times in 9; this
                    // commentary needs a pickup distance over 55 and a throwingFirstBounceDistance
                    // of 0.
                    if (shortestBallPickupDistance > 55 && Random.Range(1, 10) > 2 && interfaceConnector != null)
                    {
                        if (throwingFirstBounceDistance == 0)
                        {
                            interfaceConnector.PlayCommentarySound("GoodFielding/A very good throw");
                        }
                    }
                    stayStartTime = Time.time;
                    fielder10Action = "end";
                }
                else if (fielder10Action == "collectTheThrowAndStump")
                {
                    float frameCount = 10;

                    fielder10.transform.LookAt(stump2Spot.transform);

                    // The stumps are broken and the appeal begins only once the collect-and-stump
                    // clip passes ten frames.
                    if (fielder10.animation["collectAndStump"].time > frameCount / animationFPS)
                    {
                        isRunOut = runOut;
                        stayStartTime = Time.time;
                        fielder10Action = "runOutAppeal";
                        // "> 5" passes 4 times in 9.
                        if (isRunOut == true)
                            if (Random.Range(1, 10) > 5 && interfaceConnector != null)
                                interfaceConnector.PlayCommentarySound("RunOut/Poor running between");


                        // The stump-breaking clip is picked from the direction the fielder took
                        // when he ran to the stumps.
                        if (postBattingStumpFielderDirection == "straight")
                            stump2.animation.Play("legSideStumping");
                        else if (postBattingStumpFielderDirection == "straightDown")
                            stump2.animation.Play("offSideStumping");
                        else if (postBattingStumpFielderDirection == "offSide")
                            stump2.animation.Play("fielderRunoutAway");
                        else if (postBattingStumpFielderDirection == "legSide")
                            stump2.animation.Play("fielderRunoutIn");
                    }
                }
            }
        }
        else if (fielder10Action == "end")
        {
            // The pause before reporting is one second longer than timeBetweenBalls, and the runs
            // scored on the ball are passed on.
            if (stayStartTime + 1 + timeBetweenBalls < Time.time)
            {
                fielder10Action = string.Empty;

                if (interfaceConnector != null)
                    if (noBall == true)
                        interfaceConnector.UpdateCurrentBall(0, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                    else if (freeHit == true)
                        interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                    else if (!noBall && !freeHit)
                        interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
            }
        }
        else if (fielder10Action == "runOutAppeal")
        {
            // After the appeal pause, every other camera is turned off and the umpire camera shows
            // the decision.
            if (stayStartTime + 1 + timeBetweenBalls < Time.time)
            {
                stayStartTime = Time.time;
                fielder10Action = "waitForResult";

                previewCamera.enabled = false;
                mainCamera.enabled = false;
                rightSideCamera.enabled = false;
                leftSideCamera.enabled = false;
                umpireCamera.enabled = true;

                // The camera starts at the crease at a height of 1.5 and rises 0.5 over two
                // seconds.
                umpireCamera.transform.position = stump2Crease.transform.position;
                Vector3 cameraPosition = umpireCamera.transform.position;
                cameraPosition.y = 1.5f;
                umpireCamera.transform.position = cameraPosition;
                iTween.MoveTo(umpireCamera.gameObject, new Hashtable { { "y", umpireCamera.transform.position.y + 0.5f }, { "time", 2 }, { "easetype", "easeInOutSine" } });

                if (isRunOut == true)
                {
                    mainUmpire.animation.Play("runOut");

                    if (interfaceConnector != null)
                        interfaceConnector.PlayGameSound("Cheer");

                    // Marks the delayed run-out commentary that the waitForResult branch plays.
                    waitForCommentary = true;
                }
                else
                {
                    mainUmpire.animation.Play("notRunOut");

                    if (interfaceConnector != null)
                        interfaceConnector.PlayGameSound("Beaten");
                }

                // A direction of 1 puts the umpire on the left spot facing 90 degrees, with the
                // camera facing 270 and moved 1 unit toward -x; any other value mirrors this on
                // the right spot. The scale reset to 1 happens only in the mirrored case.
                if (umpireRunDirection == 1)
                {
                    mainUmpire.transform.position = umpireLeftSideSpot.transform.position;
                    Vector3 umpireAngles = mainUmpire.transform.eulerAngles;
                    umpireAngles.y = 90;
                    mainUmpire.transform.eulerAngles = umpireAngles;
                    Vector3 cameraAngles = umpireCamera.transform.eulerAngles;
                    cameraAngles.y = 270;
                    umpireCamera.transform.eulerAngles = cameraAngles;
                    cameraPosition = umpireCamera.transform.position;
                    cameraPosition.x -= 1;
                    umpireCamera.transform.position = cameraPosition;
                }
                else
                {
                    Vector3 umpireScale = mainUmpire.transform.localScale;
                    umpireScale.x = 1;
                    mainUmpire.transform.localScale = umpireScale;
                    mainUmpire.transform.position = umpireRightSideSpot.transform.position;
                    Vector3 umpireAngles = mainUmpire.transform.eulerAngles;
                    umpireAngles.y = 270;
                    mainUmpire.transform.eulerAngles = umpireAngles;
                    Vector3 cameraAngles = umpireCamera.transform.eulerAngles;
                    cameraAngles.y = 90;
                    umpireCamera.transform.eulerAngles = cameraAngles;
                    cameraPosition = umpireCamera.transform.position;
                    cameraPosition.x += 1;
                    umpireCamera.transform.position = cameraPosition;
                }
            }
        }
        else if (fielder10Action == "waitForResult")
        {
            // The commentary plays once, timeBetweenBalls plus one second after the decision
            // starts, before the ball is reported at plus three seconds.
            if (isRunOut == true && waitForCommentary == true)
            {
                if (stayStartTime + 1 + timeBetweenBalls < Time.time)
                {
                    waitForCommentary = false;

                    if (interfaceConnector != null)
                        interfaceConnector.PlayCommentarySound("RunOut/And there goes");
                }
            }

            // The unbraced if covers the whole if/else below, so neither outcome is reported
            // before the three-second wait.
            if (stayStartTime + 3 + timeBetweenBalls < Time.time)
                if (isRunOut == true)
                {
                    int strikerOnStrike;
                    // An even number of runs passes StrikerIndex and an odd number passes
                    // NonStrikerIndex; for example, 1 run passes NonStrikerIndex as the tenth
                    // argument.
                    if (currentBallNoOfRuns % 2 == 0)
                        strikerOnStrike = CONTROLLER.StrikerIndex;
                    else
                        strikerOnStrike = CONTROLLER.NonStrikerIndex;

                    fielder10Action = string.Empty;
                    if (interfaceConnector != null)
                        if (noBall == true)
                            interfaceConnector.UpdateCurrentBall(0, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 1, 4, CONTROLLER.CurrentBowlerIndex, 1, strikerOnStrike, false);
                        else if (freeHit == true)
                            interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 1, 4, CONTROLLER.CurrentBowlerIndex, 1, strikerOnStrike, false);
                        else if (!noBall && !freeHit)
                            interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 1, 4, CONTROLLER.CurrentBowlerIndex, 1, strikerOnStrike, false);
                }
                else
                {
                    fielder10Action = string.Empty;
                    if (interfaceConnector != null)
                        if (noBall == true)
                            interfaceConnector.UpdateCurrentBall(0, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else if (freeHit == true)
                            interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else if (!noBall && !freeHit)
                            interfaceConnector.UpdateCurrentBall(1, 1, currentBallNoOfRuns, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                }
        }
        else if (fielder10Action == "lbwAppeal")
        {
            // After the lbw appeal pause, fielders are reset and the ball paused before the
            // umpire's decision is shown.
            if (stayStartTime + 1.5f + timeBetweenBalls < Time.time)
            {
                ResetFielders();
                pauseTheBall = true;

                stayStartTime = Time.time;
                fielder10Action = "waitForLbwResult";

                previewCamera.enabled = false;
                mainCamera.enabled = false;
                rightSideCamera.enabled = false;
                leftSideCamera.enabled = false;
                umpireCamera.enabled = true;

                // The camera is placed on the umpire at a height of 2, moved 3 units along +z and
                // turned to a yaw of 180, so it looks back toward the umpire.
                umpireCamera.transform.position = mainUmpire.transform.position;
                Vector3 cameraPosition = umpireCamera.transform.position;
                cameraPosition.y = 2;
                umpireCamera.transform.position = cameraPosition;
                cameraPosition = umpireCamera.transform.position;
                cameraPosition.z += 3;
                umpireCamera.transform.position = cameraPosition;
                Vector3 cameraAngles = umpireCamera.transform.eulerAngles;
                cameraAngles.y = 180;
                umpireCamera.transform.eulerAngles = cameraAngles;

                // On a no-ball or free hit the umpire signals notOut even when LBW is true; in
                // both sub-cases the commentary flag is set.
                if (LBW == true)
                {
                    if (noBall == true || freeHit == true)
                    {
                        mainUmpire.animation.Play("notOut");
                        waitForCommentary = true;
                    }
                    if (!noBall && !freeHit)
                    {
                        mainUmpire.animation.Play("out2");
                        waitForCommentary = true;
                    }

                    waitForCommentary = true;
                }
                else
                {
                    mainUmpire.animation.Play("notOut");
                    if (interfaceConnector != null)
                        interfaceConnector.PlayGameSound("Beaten");
                }
            }
        }
        else if (fielder10Action == "waitForLbwResult")
        {
            if (LBW == true && waitForCommentary == true)
            {
                // Here the commentary comes 0.1 s before timeBetweenBalls has passed, ahead of the
                // result reported at plus two seconds.
                if (stayStartTime - 0.1f + timeBetweenBalls < Time.time)
                {
                    waitForCommentary = false;

                    if (interfaceConnector != null)
                        interfaceConnector.PlayCommentarySound("RunOut/And there goes");
                }
            }

            if (stayStartTime + 2 + timeBetweenBalls < Time.time)
            {
                if (LBW == true)
                {
                    fielder10Action = string.Empty;
                    if (interfaceConnector != null)
                        if (noBall == true)
                            interfaceConnector.UpdateCurrentBall(0, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else if (freeHit == true)
                            interfaceConnector.UpdateCurrentBall(1, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else if (!noBall && !freeHit)
                            interfaceConnector.UpdateCurrentBall(1, 1, 0, 0, CONTROLLER.StrikerIndex, 1, 2, CONTROLLER.CurrentBowlerIndex, 0, CONTROLLER.StrikerIndex, false);
                }
                else
                {
                    fielder10Action = string.Empty;
                    if (interfaceConnector != null)
                        if (noBall == true)
                            interfaceConnector.UpdateCurrentBall(0, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else if (freeHit == true)
                            interfaceConnector.UpdateCurrentBall(1, 1, 0, 1, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                        else
                            interfaceConnector.UpdateCurrentBall(1, 1, 0, 0, CONTROLLER.StrikerIndex, 0, 0, CONTROLLER.CurrentBowlerIndex, 0, 0, false);
                }
            }
        }
    }

    /// <summary>
    /// Puts the fielder in the wait2Collect pose facing the ball's ground point and sets
    /// waitForBall, which in ActivateBowler reacts only to a boundary or a wicket.
    /// </summary>
    public virtual void EnableFielder10ToCollectBall()
    {
        fielder10.animation.Play("wait2Collect");
        fielder10.transform.LookAt(new Vector3(ball.transform.position.x, 0, ball.transform.position.z));
        fielder10Action = "waitForBall";
    }
}
