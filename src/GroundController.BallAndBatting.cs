    /*
     * Runs one delivery of a cricket game frame by frame: the ball's flight in the bowling,
     * throwing and batting phases, the wicketkeeper's run to the stumps, the shadow under the
     * ball, and how the batsman chooses and plays a shot. Each phase method calls BallMovement and
     * treats ballProjectileAngle reaching 360 as a bounce: it resets the angle to 180 and damps
     * height or speed. FindBowlingParameters sets ballAngle, ballSpotLength and the crease and
     * stump spots, which the user or computer batting input then reads to pick a shot.
     * ExecuteTheShot plays the shot once its computed time arrives, and the commentary and
     * run-taking checks key off the shotExecutionTime it records.
     */
    using UnityEngine;
    using System.Collections;
    public partial class GroundController : MonoBehaviour {
    /// <summary>
    /// Tweens the keeper to one of three stumping points, picked by
    /// postBattingWicketKeeperDirection. When the move ends, iTween sends
    /// EnableWicketKeeperToCollectBall to the ball object. If the direction matches none of the
    /// three strings, the keeper still cross-fades to the run animation but is not moved.
    /// </summary>
    public virtual void MoveWicketKeeperToStumps() {
        var time = 0.0f;
        wicketKeeper.animation.CrossFade("keeperRun");
        // Fast bowling always takes 1 second. Each branch below overrides this for spin, with 0.3,
        // 0.7 or 0.4 seconds. Any other bowler type keeps a time of 0.
        if(currentBowlerType == "fast") time = 1.0f;
        if (postBattingWicketKeeperDirection == "straight") {
          if(currentBowlerType == "spin") time = 0.3f;
          iTween.MoveTo(wicketKeeper,((Hashtable)(new Boo.Lang.Hash {
                        {
                            "position", wicketKeeperStraightBallStumping.transform.position}, {
                            "time", time}, {
                            "easetype", "linear"}, {
                            "oncomplete", "EnableWicketKeeperToCollectBall"}, {
                            "oncompletetarget", ball}})));
          // Turns the keeper to face the target at once, while the tween carries him there over
          // the chosen time.
          wicketKeeper.transform.LookAt(wicketKeeperStraightBallStumping.transform);
        }
        else if (postBattingWicketKeeperDirection == "offSide") {
          if(currentBowlerType == "spin") time = 0.7f;
          iTween.MoveTo(wicketKeeper,((Hashtable)(new Boo.Lang.Hash {
                        {
                            "position", wicketKeeperOffSideBallStumping.transform.position}, {
                            "time", time}, {
                            "easetype", "linear"}, {
                            "oncomplete", "EnableWicketKeeperToCollectBall"}, {
                            "oncompletetarget", ball}})));
           wicketKeeper.transform.LookAt(wicketKeeperOffSideBallStumping.transform);
        }
        else if (postBattingWicketKeeperDirection == "legSide") {
          if(currentBowlerType == "spin") time = 0.4f;
          iTween.MoveTo(wicketKeeper,((Hashtable)(new Boo.Lang.Hash {
                        {
                            "position", wicketKeeperLegSideBallStumping.transform.position}, {
                            "time", time}, {
                            "easetype", "linear"}, {
                            "oncomplete", "EnableWicketKeeperToCollectBall"}, {
                            "oncompletetarget", ball}})));
          wicketKeeper.transform.LookAt(wicketKeeperLegSideBallStumping.transform);
        }
    }
    /// <summary>
    /// Puts the keeper into the waiting pose and sets wicketKeeperStatus to "waitForBall". The look
    /// target is the first-bounce marker with its y forced to 0, so he turns only around the
    /// vertical axis.
    /// </summary>
    public virtual void EnableWicketKeeperToCollectBall() {
          wicketKeeper.animation.Play("waitForBall");
          wicketKeeper.transform.LookAt(new Vector3(ballTimingFirstBounce.transform.position.x, 0, ballTimingFirstBounce.transform.position.z)); 
          wicketKeeperStatus = "waitForBall";
    }
    /// <summary>
    /// Only switches the renderer on or off. UpdateBallShadow reads the same renderer flag to
    /// decide whether the shadow is shown.
    /// </summary>
    public virtual void ShowBall(bool status) {
      ball.renderer.enabled = status;
    }
    /**************************************************************
                                                      THROWING PHASE
    **************************************************************/
    public virtual void ThrowingBallMovement() {
      // Runs only while the ball is thrown and not paused. Each time the angle wraps, the ball
      // makes a smaller hop: speed is cut by 20% and the height is fixed at 0.75.
      if (!pauseTheBall && ballStatus == "throw") {
          BallMovement();
          if (ballProjectileAngle >= 360) {            
              ballProjectileAngle = 180;
              horizontalSpeed *= 0.8f;
              // Sets the rate so the angle advances 90 degrees over throwingFirstBounceDistance of
              // horizontal travel. With a distance of 18 and a new speed of 16, that is 90/18 × 16
              // = 80 degrees per second.
              ballProjectileAnglePerSecond = (90 / throwingFirstBounceDistance * horizontalSpeed);
              ballProjectileHeight = 0.75f;
          }
      }
    }
    /*********************************
                            BOWLING PHASE 
    *********************************/
    public virtual void CustomRayCastForBowlingBallMovement() {
        // Casts a ray of at most 1 unit along the reference object's forward axis. A collider hit
        // there is passed to OnCustomTriggerEnter as if a trigger had fired.
        var fwd = ballRayCastReferenceGOTransform.TransformDirection(Vector3.forward);
        //RaycastHit is used to get other hit's information. Since we need collider, this variable has been used
        var hit= new RaycastHit();
        if (Physics.Raycast(ballRayCastReferenceGOTransform.position, fwd, out hit, 1)) OnCustomTriggerEnter(hit.collider);
    }
    public virtual void BowlingBallMovement() {
      if (!pauseTheBall) {
      BallMovement();
      CustomRayCastForBowlingBallMovement();
      //Hide the bowling interface if ball crosses hide bowling interface spot
      if (!hideBowlingInterface) {
          // Fires once, the first frame the ball's z passes the hide spot. The flag stops the
          // interface call from repeating.
          if (hideBowlingInterfaceSpot.transform.position.z < ball.transform.position.z) {
              if (interfaceConnector != null) interfaceConnector.ShowBowlingInterface(false);
              hideBowlingInterface = true;
          }
      }
      //Checking whether ball is wide or not, if wide check whether it is wide on just right or just left
      if (!wideBallChecked) {
          // Checks for a wide once, on the first frame the ball passes the crease z. The ball's x
          // is compared with the limit pair for the current hand. With limits of −0.9 and 0.9, for
          // example, a ball at x = 1.0 is marked wide.
          if (stump1Crease.transform.position.z < ball.transform.position.z) {
              wideBallChecked = true;
              GameObject maxLimit = null;
              GameObject minLimit = null;
              if (currentBatsmanHand == "right") {                  
                  maxLimit = RHBMaxWideLimit;
                  minLimit = RHBMinWideLimit;
              }
              else if (currentBatsmanHand == "left") {                  
                  maxLimit = LHBMaxWideLimit;
                  minLimit = LHBMinWideLimit;
              }
              if (ball.transform.position.x > maxLimit.transform.position.x || ball.transform.position.x < minLimit.transform.position.x) {
                  wideBall = true;
              }
          }
      }
      //Ball is projectile check
      if (ballProjectileAngle >= 360) {
          // A bounce in the bowling phase: the hop gets 10% faster and 40% lower each time, so a
          // height of 2 becomes 1.2 and then 0.72. Random.Range with ints excludes the maximum, so
          // the spin speed lands in −3600 to −1801.
          ballNoOfBounce++;
          ballProjectileAngle = 180;
          ballProjectileAnglePerSecond *= 1.1f;
          ballProjectileHeight *= 0.6f;        
          ballSpinningSpeedInZ = Random.Range(-3600, -1800);
          // Only the first bounce turns a spin delivery by spinValue and sends the keeper into
          // action.
          if (ballNoOfBounce == 1) {
                if (currentBowlerType == "spin") ballAngle += spinValue;
                ActivateWicketKeeper();                        
          }
      }
      }
    }
    /*********************************
                            BATTING PHASE 
    *********************************/
    public virtual void FindBowlingParameters() {
      //Calculating ball angle
      var ballOriginGOLocalSpace = ballOriginGO.transform.InverseTransformPoint(bowlingSpotGO.transform.position);
      // Gives the bowling spot's direction as seen from ballOriginGO's local space. A spot
      // straight ahead, at local (0, 0, 10), gives atan2 = 0 and so ballAngle = 90. A spot at
      // local (1, 0, 1) gives 45 degrees and so ballAngle = 45.
      ballAngle = 90 - Mathf.Atan2(ballOriginGOLocalSpace.x, ballOriginGOLocalSpace.z) * RAD2DEG;
      //Calculating bowling spot length
      ballSpotLength = (ballOriginGO.transform.position - bowlingSpotGO.transform.position).magnitude;
      //Setting initial ball speed
      horizontalSpeed = 18;
      //Calculating angular speed
      ballProjectileAnglePerSecond = (90 / ballSpotLength * horizontalSpeed);
      //Calculating ball spot position
      Vector3 creaseSpotPosition = ballSpotAtCreaseLine.transform.position;
      // Lines the crease marker up with the spot's x first. This makes dxx zero, so the hypotenuse
      // is just the z gap, and the code below only has to add the sideways drift.
      creaseSpotPosition.x = bowlingSpotGO.transform.position.x;
      ballSpotAtCreaseLine.transform.position = creaseSpotPosition;
      var dxx = ballSpotAtCreaseLine.transform.position.x - bowlingSpotGO.transform.position.x;
      var dzd = ballSpotAtCreaseLine.transform.position.z - bowlingSpotGO.transform.position.z;
      var hypotenuseLength = Mathf.Sqrt(dxx * dxx + dzd * dzd);
      // While the crease lies at greater z than the spot, the atan2 term is 0. The degree is then
      // the ball's deviation from straight, taking spin into account.
      var degree = Mathf.Atan2(dxx, dzd) * RAD2DEG - (90 - ballAngle-spinValue);
      var actualSpotLength = hypotenuseLength / Mathf.Cos(degree * DEG2RAD);
      // Works out to hypotenuse × |tan(degree)|, the sideways drift over the z gap. With a z gap
      // of 2, ballAngle 85 and spinValue 0, degree = −5 and dxp ≈ 2 × 0.0875 ≈ 0.175. Because
      // degree is negative, that moves x by +0.175.
      var dxp = Mathf.Sqrt(actualSpotLength * actualSpotLength - hypotenuseLength * hypotenuseLength);
      if (degree < 0) {
          creaseSpotPosition = ballSpotAtCreaseLine.transform.position;
          creaseSpotPosition.x = ballSpotAtCreaseLine.transform.position.x + dxp;
          ballSpotAtCreaseLine.transform.position = creaseSpotPosition;
      }
      else {
          creaseSpotPosition = ballSpotAtCreaseLine.transform.position;
          creaseSpotPosition.x = ballSpotAtCreaseLine.transform.position.x - dxp;
          ballSpotAtCreaseLine.transform.position = creaseSpotPosition;
      }
      // Repeats the crease projection for the stump marker, using the same steps and sign rule.
      Vector3 stumpSpotPosition = ballSpotAtStump.transform.position;
      stumpSpotPosition.x = bowlingSpotGO.transform.position.x;
      ballSpotAtStump.transform.position = stumpSpotPosition;
      var dxxs = ballSpotAtStump.transform.position.x - bowlingSpotGO.transform.position.x;
      var dzds = ballSpotAtStump.transform.position.z - bowlingSpotGO.transform.position.z;
      var hypotenuseLengths = Mathf.Sqrt(dxxs * dxxs + dzds * dzds);
      var degrees = Mathf.Atan2(dxxs, dzds) * RAD2DEG - (90 - ballAngle-spinValue);
      var actualSpotLengths = hypotenuseLengths / Mathf.Cos(degrees * DEG2RAD);
      var dxps = Mathf.Sqrt(actualSpotLengths * actualSpotLengths - hypotenuseLengths * hypotenuseLengths);
      if (degrees < 0) {
          stumpSpotPosition = ballSpotAtStump.transform.position;
          stumpSpotPosition.x = ballSpotAtStump.transform.position.x + dxps;
          ballSpotAtStump.transform.position = stumpSpotPosition;
      }
      else {
          stumpSpotPosition = ballSpotAtStump.transform.position;
          stumpSpotPosition.x = ballSpotAtStump.transform.position.x - dxps;
          ballSpotAtStump.transform.position = stumpSpotPosition;
      }
    }
    public virtual void GetComputerBattingKeyInput() {
      // Clears every flag first, so each call makes a fresh decision. GetBattingInput reads these
      // flags as the computer's key state.
      leftArrowKeyDown = upArrowKeyDown = downArrowKeyDown = rightArrowKeyDown = powerKeyDown = false;
      //Getting ball spot x axis on crease line position
      float ballSpotAtCreaseLinePos = ballSpotAtCreaseLine.transform.position.x;
      // Random.Range with ints gives 0 to 9. The tests below therefore read as chances: 0–3 is 4
      // in 10, below 7 is 7 in 10, below 9 is 9 in 10.
      int randomNumber = Random.Range(0,10);
      float confidenceVal = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal;
      //Apply confidence level logic
      if(CONTROLLER.isConfidenceLevel) {
        //Power shot is avoided in power play when required run rate is below 6 and confidence level is low
        if(randomNumber<=3 || (randomNumber<7 && !(CONTROLLER.ReqRunRate<6 && CONTROLLER.ReqRunRate!=0 && confidenceVal<=7 && CONTROLLER.PowerPlay==true)) || (CONTROLLER.SlogOvers && randomNumber<9)) {powerKeyDown = true;} else {powerKeyDown = false;}
      } else {
        // Without the confidence rules, 0–3 always plays a power shot, and 4–6 does only when the
        // required rate is at least 6. For example, a roll of 5 with a rate of 4 plays no power
        // shot.
        if(randomNumber<=3 || (randomNumber<7 && CONTROLLER.ReqRunRate>=6)) {powerKeyDown = true;} else {powerKeyDown = false;}
      }
      // The flags stand for the batsman's own sides. leftArrowKeyDown leads to the off-side shots
      // in GetBattingInput, and rightArrowKeyDown to the leg-side ones. The crease-spot x picks
      // which ones are set.
      if (currentBatsmanHand == "right") {
              if (ballSpotAtCreaseLinePos < -0.35f) {
                  leftArrowKeyDown = true;
                  if (ballSpotLength > 13) downArrowKeyDown = true;
              }
              else if (ballSpotAtCreaseLinePos >= -0.35f && ballSpotAtCreaseLinePos < 0f) {
                  downArrowKeyDown = true;
                  // A right-hander's ball landing at −0.02 sets both down and right.
                  // GetBattingInput then plays loftLegSide on power, backFootOnDrive for a length
                  // up to 13, or onDrive otherwise.
                  if (ballSpotAtCreaseLinePos >= -0.05f) rightArrowKeyDown = true;
              }
              else if (ballSpotAtCreaseLinePos >= 0f) {
                  rightArrowKeyDown = true;
                  if (ballSpotAtCreaseLinePos >= 0.3f) upArrowKeyDown = true;
                  if (ballSpotAtCreaseLinePos < 0.05f && ballSpotLength > 16) {
                        // With no direction flag set, GetBattingInput falls through to its
                        // defensive shots. A full ball just right of centre is therefore blocked,
                        // not attacked.
                        leftArrowKeyDown = upArrowKeyDown = downArrowKeyDown = rightArrowKeyDown = false;
                  }
               }
      }
      else if (currentBatsmanHand == "left") {
              // Mirrors the right-hander's rules with the x axis flipped and slightly different
              // thresholds.
              if (ballSpotAtCreaseLinePos > 0.35f) {
                  leftArrowKeyDown = true;
                  if (ballSpotLength > 13) downArrowKeyDown = true;
              }
              else if (ballSpotAtCreaseLinePos <= 0.35f && ballSpotAtCreaseLinePos > -0.15f) {
                  downArrowKeyDown = true;
                  if (ballSpotAtCreaseLinePos <= -0.1f) {
                      rightArrowKeyDown = true;
                      // A ball at −0.1 or less on a length under 13 ends up with only the right
                      // flag. That leads to the leg-side pull or glance choices.
                      if (ballSpotLength < 13) downArrowKeyDown = false;
                  }
              }
              else if (ballSpotAtCreaseLinePos <= -0.15f) {
                  rightArrowKeyDown = true;
                  if (ballSpotAtCreaseLinePos <= -0.2f) upArrowKeyDown = true;
                  if (ballSpotAtCreaseLinePos >= -0.1f && ballSpotLength > 16) {
                      leftArrowKeyDown = upArrowKeyDown = downArrowKeyDown = rightArrowKeyDown = false;
                  }
              }
      }
    }
    public virtual void BattingBallMovement() {
      // Handles every ball state except "throw", so it does not overlap with ThrowingBallMovement.
      if (!pauseTheBall && ballStatus != "throw") {
          BallMovement();        
          //Ball is projectile check
          if (ballProjectileAngle >= 360) {
              ballNoOfBounce++;
              ballProjectileAngle = 180;
              // With friction, each bounce doubles the hop rate rather than adding 10%, which
              // makes later hops much quicker.
              if(!applyBallFriction) {ballProjectileAnglePerSecond *= 1.1f;}else if(applyBallFriction==true) {ballProjectileAnglePerSecond *= 2;}
              ballProjectileHeight *= 0.5f;
              // Halves the hop height, then caps anything still above 2.5 at 2.2. A height of 6,
              // for example, becomes 3 and then 2.2.
              if(ballProjectileHeight>2.5f) {ballProjectileHeight = 2.2f;}
          }
          //Applying ball friction
          if (applyBallFriction == true) {
              // Scales speed by (1 − 0.9·deltaTime) each frame. At 60 fps that is about ×0.985 per
              // frame, or roughly ×0.4 per second.
              horizontalSpeed *= (100 - 90 * Time.deltaTime) / 100;            
          }
          //After a particular ball bounce, stop the ball
          if (ballNoOfBounce > 3) {
              // After the fourth bounce the hop rate is zeroed. The ball's speed snaps to 0 once
              // friction brings it below 0.4.
              ballProjectileAnglePerSecond = 0;
              if (horizontalSpeed < .4f) horizontalSpeed = 0;
          }
      }    
    }
    public virtual void UpdateBallShadow() {
      // Uses slot 15 of both ShadowsArray and ShadowRefArray for the ball's shadow.
      var shadow = ShadowsArray[15] as GameObject;  // access ShadowsArray[15] as type GameObject. 
      if (ball.renderer.enabled) {
          shadow.active = true;
          var shadowRef = (GameObject)ShadowRefArray[15];
          Vector3 shadowPosition = shadow.transform.position;
          // Copies x and z from the reference and pins y to 0, so the shadow stays on the ground
          // under the ball. The three separate writes end in the same position as one combined
          // write.
          shadowPosition.x = shadowRef.transform.position.x;
          shadow.transform.position = shadowPosition;
          shadowPosition = shadow.transform.position;
          shadowPosition.y = 0;
          shadow.transform.position = shadowPosition;
          shadowPosition = shadow.transform.position;
          shadowPosition.z = shadowRef.transform.position.z;
          shadow.transform.position = shadowPosition;
      } else if (showShadows) {
          shadow.active = false;
      }
    }
    public virtual void GetUserBattingInput() {
      // For shot direction and power
      if (Input.GetKeyDown(KeyCode.UpArrow)) upArrowKeyDown = true;
      if (Input.GetKeyDown(KeyCode.DownArrow)) downArrowKeyDown = true;
      // For a left-hander the physical left arrow sets rightArrowKeyDown, and the right arrow does
      // the reverse. This keeps the flags in the batsman's frame, matching what
      // GetComputerBattingKeyInput sets.
      if (Input.GetKeyDown(KeyCode.LeftArrow)) {if(currentBatsmanHand == "right") leftArrowKeyDown = true; else rightArrowKeyDown = true;}
      if (Input.GetKeyDown(KeyCode.RightArrow)) {if(currentBatsmanHand == "right") rightArrowKeyDown = true; else leftArrowKeyDown = true;}
      if (Input.GetKeyDown(KeyCode.A)) powerKeyDown = true;
      // For taking runs
      if (Input.GetKeyDown(KeyCode.D)) takeRun = true;
  
      // Key-up events clear the matching flags, so each flag means "held down" rather than
      // "pressed once".
      if (Input.GetKeyUp(KeyCode.UpArrow)) upArrowKeyDown = false;
      if (Input.GetKeyUp(KeyCode.DownArrow)) downArrowKeyDown = false;
      if (Input.GetKeyUp(KeyCode.LeftArrow)) {if(currentBatsmanHand == "right") leftArrowKeyDown = false; else rightArrowKeyDown = false;}
      if (Input.GetKeyUp(KeyCode.RightArrow)) {if(currentBatsmanHand == "right") rightArrowKeyDown = false; else leftArrowKeyDown = false;}
      if (Input.GetKeyUp(KeyCode.A)) powerKeyDown = false;
      if (Input.GetKeyUp(KeyCode.D)) takeRun = false;
      // Moving the batsman
      if (batsmanCanMoveLeftRight) {
          // Left takes priority over right. The batsman moves 0.3 units per second toward his
          // forward limit, which is lower x for a right-hander and higher x for a left-hander. The
          // limit is checked before each step.
          if (leftArrowKeyDown) {
              if(currentBatsmanHand == "right") {
                if (RHBatsmanForwardLimit.transform.position.x < batsman.transform.position.x) {
                    Vector3 batsmanPosition = batsman.transform.position;
                    batsmanPosition.x = batsman.transform.position.x - .3f * Time.deltaTime;
                    batsman.transform.position = batsmanPosition;
                }
              }
              if(currentBatsmanHand == "left") {
                if (LHBatsmanForwardLimit.transform.position.x > batsman.transform.position.x) {
                    Vector3 batsmanPosition = batsman.transform.position;
                    batsmanPosition.x = batsman.transform.position.x + .3f * Time.deltaTime;
                    batsman.transform.position = batsmanPosition;
                }                
              }
              // batsmanOnLeftRightMovement makes the cross-fade start once per movement, not on
              // every frame the key is held.
              if (!batsmanOnLeftRightMovement) {
                  batsman.animation.CrossFade("bt6Forward");
                  batsmanOnLeftRightMovement = true;
              }
          }
          else if (rightArrowKeyDown) {
              if(currentBatsmanHand == "right") {
                if (RHBatsmanBackwardLimit.transform.position.x > batsman.transform.position.x) {
                    Vector3 batsmanPosition = batsman.transform.position;
                    batsmanPosition.x = batsman.transform.position.x + .3f * Time.deltaTime;
                    batsman.transform.position = batsmanPosition;
                }
              }
              if(currentBatsmanHand == "left") {
                if (LHBatsmanBackwardLimit.transform.position.x < batsman.transform.position.x) {
                    Vector3 batsmanPosition = batsman.transform.position;
                    batsmanPosition.x = batsman.transform.position.x - .3f * Time.deltaTime;
                    batsman.transform.position = batsmanPosition;
                }
              }
              if (!batsmanOnLeftRightMovement) {
                  batsman.animation.CrossFade("bt6Backward");
                  batsmanOnLeftRightMovement = true;
              }
          } else if (batsmanOnLeftRightMovement) {
              batsmanOnLeftRightMovement = false;
              batsman.animation.CrossFade("bt6Idle");
          }
      } else if (!batsmanCanMoveLeftRight && batsmanOnLeftRightMovement) {
          batsmanOnLeftRightMovement = false;
          batsman.animation.CrossFade("bt6Idle");
      }
    }
    public virtual void GetBattingInput() {
      if (battingBy == "user") GetUserBattingInput();              
          // The && binds before ||, so a computer batsman enters on every call, while a user needs
          // S or a touch input. canMakeShot and batsmanTriggeredShot then limit the choice to one
          // shot per ball.
          if ((Input.GetKeyDown(KeyCode.S) || touchDeviceShotInput==true) && battingBy == "user" || battingBy == "computer") 
         {
              if (canMakeShot && !batsmanTriggeredShot) {
                  batsmanTriggeredShot = true;                                             
                  powerShot = powerKeyDown;
                  var shotDirection = 0.0f;
                  if(currentBatsmanHand == "right"){
                      // Measures how far the batsman has moved relative to where the ball crosses
                      // the crease, with the sign flipped for left-handers. For example, with an
                      // initial x of 0.5, a batsman at x 0.2 and a crease spot at −0.4, this gives
                      // 0.1.
                      shotDirection = batsman.transform.position.x - batsmanInitXPos - ballSpotAtCreaseLine.transform.position.x;
                  }
                  else if(currentBatsmanHand == "left"){
                      shotDirection = batsmanInitXPos - batsman.transform.position.x + ballSpotAtCreaseLine.transform.position.x;
                  }
                  //Applying shots
                  if (leftArrowKeyDown && upArrowKeyDown) {
                      if (ballSpotLength < 15) {
                          batsmanAnimation = "bt6LateCut";
                          shotPlayed = "lateCut";
                      }else if(shotDirection>=0.3f){
                          batsmanAnimation = "lateCutLowHeight";
                          shotPlayed = "lateCutLowHeight";                      
                      }
                      else {
                          batsmanAnimation = "bt6ReverseSweep";
                          shotPlayed = "reverseSweep";                     
                      }
                  } else if (leftArrowKeyDown && downArrowKeyDown) {
                      if(powerShot){
                          batsmanAnimation = "loftOffSide";
                          shotPlayed = "loftOffSide";                      
                      }else if(shotDirection>=0.9f){
                         batsmanAnimation = "extraCoverDrive";
                         shotPlayed = "extraCoverDrive";                     
                      }
                      else if(shotDirection<=0.3f && ballSpotLength<13){
                         batsmanAnimation = "backFootOffDrive";
                         shotPlayed = "backFootOffDrive";                      
                      }
                      else if(ballSpotLength<14.5f){
                         batsmanAnimation = "bt6OffDrive";
                         shotPlayed = "offDrive";                      
                      }
                      else if(Random.Range(1,10)>5){
                          batsmanAnimation = "bt6CoverDrive";
                          shotPlayed = "coverDrive";                      
                      }else{
                          batsmanAnimation = "insideOutCoverDrive";
                          shotPlayed = "insideOutCoverDrive";                      
                      }
                  } else if (rightArrowKeyDown && upArrowKeyDown) {
                      if (ballSpotLength < 12) {
                          batsmanAnimation = "bt6HookShot";
                          shotPlayed = "hookShot";                      
                      }else if(ballSpotLength<16){
                          batsmanAnimation = "bt6LegGlance";
                          shotPlayed = "legGlance";                     
                      }else if(currentBowlerType == "spin"){
                          if(powerShot){
                              batsmanAnimation = "bt6Sweep";
                              shotPlayed = "sweep";
                          }else{
                              batsmanAnimation = "paddleSweep";
                              shotPlayed = "paddleSweep";                          
                          }
                          
                      }else{
                         batsmanAnimation = "legGlanceYorkerLength";
                          shotPlayed = "legGlanceYorkerLength";
                      }
                  } else if (rightArrowKeyDown && downArrowKeyDown) {
                      if(powerShot){
                          batsmanAnimation = "loftLegSide";
                          shotPlayed = "loftLegSide";                      
                      }else if(ballSpotLength <= 13){
                         batsmanAnimation = "backFootOnDrive";
                         shotPlayed = "backFootOnDrive";                      
                      }else{
                         batsmanAnimation = "bt6OnDrive";
                         shotPlayed = "onDrive";                      
                      }
                  } else if (downArrowKeyDown) {
                      if(powerShot){
                          batsmanAnimation = "loftStraight";
                          shotPlayed = "loftStraight";                      
                      }else if (ballSpotLength <= 13 && !(shotDirection < 0.3f)){
                         batsmanAnimation = "backFootStraightDrive";
                         shotPlayed = "backFootStraightDrive";                      
                      }else{
                         batsmanAnimation = "bt6StraightDrive";      
                         shotPlayed = "straightDrive";                   
                      }
                  } else if (rightArrowKeyDown) {
                      if(shotDirection>=0.5f && ballSpotLength>=12){
                          batsmanAnimation = "powerfulSweepShot";
                          shotPlayed = "powerfulSweepShot";                      
                      }else if (ballSpotLength < 13) {
                          batsmanAnimation = "bt6PullShot";
                          shotPlayed = "pullShot";                      
                      } else {
                          squareLegGlance = true;
                          if(ballSpotLength<16) {
                              batsmanAnimation = "bt6LegGlance";
                              shotPlayed = "legGlance";                          
                          }else{
                              batsmanAnimation = "legGlanceYorkerLength";
                              shotPlayed = "legGlanceYorkerLength";                          
                          }
                      }
                  } else if (leftArrowKeyDown) {
                      if(shotDirection<=0.3f && powerShot==false){
                          if(ballSpotLength<16){
                              batsmanAnimation = "lateSquareDrive";
                              shotPlayed = "lateSquareDrive";                          
                          }else{
                              batsmanAnimation = "frontFootOffDrive";
                              shotPlayed = "frontFootOffDrive";                          
                          }                      
                      }else if (ballSpotLength < 12){
                          batsmanAnimation = "bt6SquareCut";
                          shotPlayed = "squareCut";                      
                      }else if(ballSpotLength<15){
                          batsmanAnimation = "bt6SquareDrive";
                          shotPlayed = "squareDrive";                      
                      }else{
                          batsmanAnimation = "frontFootOffDrive";
                          shotPlayed = "frontFootOffDrive";                      
                      }
                  } else {
                      // No direction held gives a defensive shot. A short ball gets the back-foot
                      // block, and a ball more than 0.6 from centre at the crease gets the
                      // off-side block.
                      if(ballSpotLength < 15){
                          batsmanAnimation = "backFootDefenseHighBall";
                          shotPlayed = "backFootDefenseHighBall";                      
                      }else if(Mathf.Abs(ballSpotAtCreaseLine.transform.position.x)>0.6f){
                          batsmanAnimation = "frontFootOffSideDefense";
                          shotPlayed = "frontFootOffSideDefense";                      
                      }else{
                          batsmanAnimation = "bt6Defense";
                          shotPlayed = "defense";                      
                      }
                  }
                  //Finding the optimal radius length and optimal time when ball should come inside that radius
                  var optimalShotLength = System.Convert.ToSingle(ShotVariables.optimalShotTable[shotPlayed + "OptimalShotLength"]);
                  var optimalShotFrame = System.Convert.ToSingle(ShotVariables.optimalShotTable[shotPlayed + "OptimalShotFrame"]);
                                  
                  optimalShotTime = optimalShotLength / (horizontalSpeed);
                  batReachingTimeForOptimalShotLength = optimalShotFrame / animationFPS;
                  // Sets how long after ballReleasedTime the animation must start so the bat
                  // arrives as the ball reaches the optimal length. With a length of 16, speed 18,
                  // frame 12 and 30 fps: 0.889 − 0.4 ≈ 0.489 seconds.
                  optimalShotActivationTime = optimalShotTime - batReachingTimeForOptimalShotLength;
                                     
                                    
              }
          }
          // This runs on every call, outside the shot block. Once the ball passes the activation
          // limit with action equal to 3, the bowling spot is hidden, and a batsman who has not
          // chosen a shot is given a leave.
          if (ball.transform.position.z > shotActivationMaxLimit.transform.position.z && action == 3) {
              bowlingSpotScript.HideBowlingSpot();
              if (!batsmanTriggeredShot) {
                  batsmanTriggeredShot = true;
                  batsmanAnimation = "bt6Leave";
                  shotPlayed = "leave";
              }
          }
    }
    public virtual void ExecuteTheShot() {
      GameObject slipFielder = null;
      // Fires once per ball, as soon as the time computed in GetBattingInput has passed since
      // ballReleasedTime.
      if (batsmanTriggeredShot && Time.time > (ballReleasedTime + optimalShotActivationTime) && !batsmanMadeShot) {
          batsmanMadeShot = true;
          batsman.animation.Play(batsmanAnimation);
          //Not to control batting animation when batsman leaves a shot
          if(shotPlayed!="leave"){
              //Control batting animation speed 
              var optimalShotLength = System.Convert.ToSingle(ShotVariables.optimalShotTable[shotPlayed + "OptimalShotLength"]);
              var optimalShotFrame = System.Convert.ToSingle(ShotVariables.optimalShotTable[shotPlayed + "OptimalShotFrame"]);                  
              // Recomputes the timing from the ball's actual distance, so that late frames are
              // made up for by a faster animation. For a length of 16 with the ball at 12 and
              // speed 18: rest 4, time 0.222, frame rate 0.4, giving a speed of 1.8.
              var ballRest = optimalShotLength - DistanceBetweenTwoVector2(ballOriginGO,ball);
              var timeForBallRest = ballRest / (horizontalSpeed);
              var animationFPRate = optimalShotFrame / animationFPS;
              var speedForBattingAnimation = (animationFPRate / timeForBallRest);
              // If the ball is already past the optimal length, timeForBallRest is zero or
              // negative, and the speed becomes negative or infinite and is then clipped to 3.
              if(speedForBattingAnimation>3 || speedForBattingAnimation<0) speedForBattingAnimation = 3;
              batsman.animation[batsmanAnimation].speed = speedForBattingAnimation; 
          }
          //Changing bowler's and wicketkeeper's animation from idle to back to idle
          batsman.animation.PlayQueued("bt6Standing",QueueMode.CompleteOthers);
          slipFielder = fielder[1] as GameObject;
          slipFielder.animation.Play("backToIdle");
          slipFielder = fielder[2] as GameObject;
          slipFielder.animation.Play("backToIdle");                    
          // Stamps the shot time that CommentaryForShotMade and LookForRunByComputerBatsman
          // measure from. It also arms one run attempt and one piece of commentary.
          shotExecutionTime = Time.time;
          computerBatsmanNewRunAttempt = true;
          playShotCommentary = true;
          if(interfaceConnector!= null)interfaceConnector.EnableShot(false);
      }
    }
    public virtual void CommentaryForShotMade() {
      // Waits half a second after the shot, then clears the flag before checking shot types. At
      // most one attempt is made per shot, even if no line ends up being played.
      if(interfaceConnector!=null && Time.time>shotExecutionTime+0.5f && playShotCommentary){
          playShotCommentary = false;
          if(shotPlayed == "offDrive" || shotPlayed == "coverDrive" || shotPlayed == "extraCoverDrive"){
              // Praise is only given for shots without power, whose nearest fielder pickup is
              // beyond 45 units, or 50 units for straight drives.
              if (powerShot == false && shortestBallPickupDistance > 45) {
                      var commentaryIndex = Random.Range(0, coverDriveCommentary.length);
                      interfaceConnector.PlayCommentarySound((string)coverDriveCommentary[commentaryIndex]);
              }
          }else if(shotPlayed == "onDrive" || shotPlayed == "backFootOnDrive" || shotPlayed == "legGlance"){
              if (powerShot == false && shortestBallPickupDistance > 45) {
                   interfaceConnector.PlayCommentarySound("OnSideShot/Played beautifully");
              }          
          }else if(shotPlayed == "straightDrive" || shotPlayed == "backFootStraightDrive"){
              if (powerShot == false && shortestBallPickupDistance > 50) {
                  interfaceConnector.PlayCommentarySound("CoverDrive/That was a superb drive");
              }          
          }else if(shotPlayed == "squareCut" &&  shortestBallPickupDistance > 45){
              // The integer range picks index 0 or 1 for a square cut. The range (1, 2) used for a
              // square drive always picks index 1.
              var commentaryIndex = Random.Range(0, 2);
              interfaceConnector.PlayCommentarySound((string)squareCommentary[commentaryIndex]);
          }else if(shotPlayed == "squareDrive" &&  shortestBallPickupDistance > 45){
              var commentaryIndex = Random.Range(1, 2);
              interfaceConnector.PlayCommentarySound((string)squareCommentary[commentaryIndex]);
          }          
      }
    }
    public virtual void LookForRunByComputerBatsman() {
      // Applies only to a computer batsman, after the shot's completion duration, while an attempt
      // is still armed.
      if (battingBy == "computer" && canTakeRun && Time.time > shotExecutionTime + shotCompletionDuration && computerBatsmanNewRunAttempt) {
         // If the nearest pickup is 42 units or closer, the attempt stays armed, and the check
         // runs again on later calls.
         if(shortestBallPickupDistance > 42){
              takeRun = true;
              computerBatsmanNewRunAttempt = false;                
         }
      }
    }
}
