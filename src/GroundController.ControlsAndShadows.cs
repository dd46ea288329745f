/*
 * Handles touch-driven batting controls, the per-frame placement of ground shadows, striker
 * confidence loss and the free-hit umpire signal for the GroundController. UpdateShadow moves each
 * shadow under its reference object, with slot 9 resolved from the bowler or the tenth fielder.
 * MoveLeftSide, MoveRightSide and ShotSelected write the same arrow and power flags, mirroring
 * left and right for a left-handed batsman. FreeHitSignalGenerator is a two-step coroutine: it
 * first stages the cameras, umpire and bowler and waits 1.5 seconds, then calls ResetAll.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class GroundController : MonoBehaviour
{
    /// <summary>
    /// Slot 9 has no fixed reference. When the bowler cannot be activated, the shadow follows the
    /// ShadowRef bone of the fast or spin bowler model. When the bowler can be activated, it
    /// follows array entry 9, but only while fielder10Skin is visible. In every other case shadow 9
    /// is left where it is.
    /// </summary>
    public virtual void UpdateShadow()
    {
        for (int index = 0; index < 15; index++)
        {
            GameObject shadowRef;
            if (index != 9)
            {
                shadowRef = GetArrayObject(ShadowRefArray, index);
            }
            else if (!canActivateBowler && currentBowlerType == "fast")
            {
                shadowRef = GameObject.Find("FastBowler/Armature/Bone/hip/spin/ShadowRef");
            }
            else if (!canActivateBowler && currentBowlerType == "spin")
            {
                shadowRef = GameObject.Find("SpinBowler/Armature/Bone/hip/spin/ShadowRef");
            }
            else if (canActivateBowler && fielder10Skin.renderer.enabled)
            {
                shadowRef = GetArrayObject(ShadowRefArray, 9);
            }
            else
            {
                continue;
            }
            // ShadowRefArray and ShadowsArray are paired by index, so both need at least 15
            // entries.
            CopyGroundPosition(shadowRef, GetArrayObject(ShadowsArray, index));
        }
    }
    
    /// <summary>
    /// Elements of the untyped array are converted through the Boo runtime when they are not
    /// already GameObjects, which lets the cast below work on stored values of other types.
    /// </summary>
    private static GameObject GetArrayObject(UnityScript.Lang.Array array, int index)
    {
        object item = array[index];
        if (!(item is GameObject)) item = RuntimeServices.Coerce(item, typeof(GameObject));
        return (GameObject)item;
    }
    
    /// <summary>
    /// Only x and z are copied, so the shadow keeps its own height on the ground while it tracks
    /// the reference horizontally.
    /// </summary>
    private static void CopyGroundPosition(GameObject source, GameObject shadow)
    {
        Vector3 position = shadow.transform.position;
        position.x = source.transform.position.x;
        shadow.transform.position = position;
        position = shadow.transform.position;
        position.z = source.transform.position.z;
        shadow.transform.position = position;
    }
    
    /// <summary>
    /// The on-screen left control drives the left flag for a right-handed batsman and the right
    /// flag otherwise. A release clears the same flag the press set, provided currentBatsmanHand
    /// has not changed in between.
    /// </summary>
    public virtual void MoveLeftSide(bool pressed)
    {
        if (pressed)
        {
            if ((currentBatsmanHand == "right"))
            {
                leftArrowKeyDown = true;
            }
            else
            {
                rightArrowKeyDown = true;
            }
        }
        else
        {
            if ((currentBatsmanHand == "right"))
            {
                leftArrowKeyDown = false;
            }
            else
            {
                rightArrowKeyDown = false;
            }
        }
    }
    
    /// <summary>
    /// Mirror of MoveLeftSide: for a left-handed batsman the right control maps to
    /// leftArrowKeyDown.
    /// </summary>
    public virtual void MoveRightSide(bool pressed)
    {
        if (pressed)
        {
            if ((currentBatsmanHand == "right"))
            {
                rightArrowKeyDown = true;
            }
            else
            {
                leftArrowKeyDown = true;
            }
        }
        else
        {
            if ((currentBatsmanHand == "right"))
            {
                rightArrowKeyDown = false;
            }
            else
            {
                leftArrowKeyDown = false;
            }
        }
    }
    
    /// <summary>
    /// Turns an angle slot into arrow-flag combinations. 1 is down, 2 left+down, 3 left, 4 up+left,
    /// 6 up+right, 7 right and 8 right+down. Slot 5 and any value outside 1 to 8 leave all four
    /// arrows false, so only the power flag applies.
    /// </summary>
    public virtual void ShotSelected(bool isPower, int SelectedAngle)
    {
        powerKeyDown = isPower;
        touchDeviceShotInput = true;
        // All four arrows are cleared first so that flags from an earlier shot or a held side
        // control do not combine with the new angle.
        leftArrowKeyDown = false;
        downArrowKeyDown = false;
        upArrowKeyDown = false;
        rightArrowKeyDown = false;
        if ((SelectedAngle == 1))
        {
            downArrowKeyDown = true;
        }
        else
        {
            if ((SelectedAngle == 2))
            {
                leftArrowKeyDown = true;
                downArrowKeyDown = true;
            }
            else
            {
                if ((SelectedAngle == 3))
                {
                    leftArrowKeyDown = true;
                }
                else
                {
                    if ((SelectedAngle == 4))
                    {
                        upArrowKeyDown = true;
                        leftArrowKeyDown = true;
                    }
                    else
                    {
                        if (((SelectedAngle != 5)))
                        {
                            if ((SelectedAngle == 6))
                            {
                                upArrowKeyDown = true;
                                rightArrowKeyDown = true;
                            }
                            else
                            {
                                if ((SelectedAngle == 7))
                                {
                                    rightArrowKeyDown = true;
                                }
                                else
                                {
                                    if ((SelectedAngle == 8))
                                    {
                                        rightArrowKeyDown = true;
                                        downArrowKeyDown = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Left and right are swapped for a left-hander after mapping. For example, angle 2 first
        // gives left+down and ends as right+down, while down and up are left unchanged.
        if ((currentBatsmanHand == "left"))
        {
            if (leftArrowKeyDown)
            {
                leftArrowKeyDown = false;
                rightArrowKeyDown = true;
            }
            else
            {
                if (rightArrowKeyDown)
                {
                    leftArrowKeyDown = true;
                    rightArrowKeyDown = false;
                }
            }
        }
    }
    
    public virtual void InitRun(bool run)
    {
        takeRun = run;
    }
    
    public virtual void ActivateStadiumAndSkybox(bool activate)
    {
        crowdsGO.active = activate;
        exteriorGO.active = activate;
        fenceGO.active = activate;
        stadiumGO.active = activate;
        skyboxGO.active = activate;
    }
    
    /// <summary>
    /// Reads the striker's current confidence and base decrement. "leave" costs nothing, "onPads"
    /// costs 1.4 times the decrement and any other status costs double. The result is clamped at
    /// zero. Example: with ConfidenceVal 5 and ConfidenceDec 3, "onPads" gives 5 − 4.2 = 0.8, while
    /// another status gives 5 − 6, which becomes 0.
    /// </summary>
    public virtual void DecreaseConfidenceLevel(string confidenceStatus)
    {
        float confidence = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal;
        float decrease = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceDec;
        if ((confidenceStatus != "leave"))
        {
            if ((confidenceStatus == "onPads"))
            {
                decrease = (decrease * 1.4f);
            }
            else
            {
                decrease = (decrease * 2);
            }
        }
        else
        {
            decrease = 0;
        }
        if (!((confidence - decrease) <= 0))
        {
            confidence = (confidence - decrease);
        }
        else
        {
            confidence = 0;
        }
        // The new value is written back to the same striker entry, so StrikerIndex and
        // BattingTeamIndex must not change during the call.
        CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].PlayerList[CONTROLLER.StrikerIndex].ConfidenceVal = confidence;
    }
    
    public virtual UnityEngine.Vector3 UpdateCameraPosition()
    {
        // Gives the batsman reference point in mainCamera screen coordinates. The z component is
        // its depth in front of the camera.
        return mainCamera.WorldToScreenPoint(batsmanRefPoint.position);
    }
    
    [Serializable]
    internal sealed class FreeHitSignalGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
    {
        
        internal GroundController owner;
        
        public FreeHitSignalGenerator(GroundController owner)
        {
            this.owner = owner;
        }
        
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new FreeHitSignalEnumerator(owner);
        }
        
        [Serializable]
        internal sealed class FreeHitSignalEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            
            internal GroundController owner;
            
            public FreeHitSignalEnumerator(GroundController owner)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// The state machine has three states. The first call (any state other than 1 or 2)
            /// stages the scene, yields a 1.5 second wait and moves to state 2. The next call runs
            /// ResetAll, sets state 1 and ends. Any further calls return false.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        owner.ResetAll();
                        YieldDefault(1);
                        return false;
                }
                // stayStartTime records when the signal began. Every camera except umpireCamera is
                // then disabled so that only the umpire view renders.
                owner.stayStartTime = Time.time;
                owner.previewCamera.enabled = false;
                owner.mainCamera.enabled = false;
                owner.rightSideCamera.enabled = false;
                owner.leftSideCamera.enabled = false;
                owner.closeUpCamera.enabled = false;
                owner.umpireCamera.enabled = true;
                // With no runs on the ball, the umpire direction is forced to 0, which selects the
                // front-on view below.
                if ((owner.currentBallNoOfRuns == 0))
                {
                    owner.umpireRunDirection = 0;
                }
                Transform cameraTransform = owner.umpireCamera.transform;
                Vector3 position;
                Vector3 angles;
                // Direction 1 and direction -1 mirror each other. The camera sits at stump2Crease
                // at a height of 1.5 and is moved one unit along x, while the umpire moves to the
                // matching side spot facing the opposite yaw.
                if ((owner.umpireRunDirection == 1))
                {
                    cameraTransform.position = owner.stump2Crease.transform.position;
                    position = cameraTransform.position;
                    position.y = 1.5f;
                    cameraTransform.position = position;
                    owner.mainUmpire.transform.position = owner.umpireLeftSideSpot.transform.position;
                    angles = owner.mainUmpire.transform.eulerAngles;
                    angles.y = 90;
                    owner.mainUmpire.transform.eulerAngles = angles;
                    angles = cameraTransform.eulerAngles;
                    angles.y = 270;
                    cameraTransform.eulerAngles = angles;
                    position = cameraTransform.position;
                    position.x = position.x - 1;
                    cameraTransform.position = position;
                }
                else if ((owner.umpireRunDirection == -1))
                {
                    cameraTransform.position = owner.stump2Crease.transform.position;
                    position = cameraTransform.position;
                    position.y = 1.5f;
                    cameraTransform.position = position;
                    // Only this branch resets the umpire's x scale to 1 before placing him.
                    Vector3 scale = owner.mainUmpire.transform.localScale;
                    scale.x = 1;
                    owner.mainUmpire.transform.localScale = scale;
                    owner.mainUmpire.transform.position = owner.umpireRightSideSpot.transform.position;
                    angles = owner.mainUmpire.transform.eulerAngles;
                    angles.y = 270;
                    owner.mainUmpire.transform.eulerAngles = angles;
                    angles = cameraTransform.eulerAngles;
                    angles.y = 90;
                    cameraTransform.eulerAngles = angles;
                    position = cameraTransform.position;
                    position.x = position.x + 1;
                    cameraTransform.position = position;
                }
                else
                {
                    // Default view: the camera starts at the umpire's initial position, 2 units up
                    // and 3 units forward in z, facing yaw 180. Random.Range(0, 5) on integers
                    // returns 0 to 4, so the downward tilt is 5 to 9 degrees.
                    cameraTransform.position = owner.mainUmpireInitPosition;
                    position = cameraTransform.position;
                    position.y = 2;
                    cameraTransform.position = position;
                    position = cameraTransform.position;
                    position.z = position.z + 3;
                    cameraTransform.position = position;
                    angles = cameraTransform.eulerAngles;
                    angles.y = 180;
                    cameraTransform.eulerAngles = angles;
                    int tilt = 5 + UnityEngine.Random.Range(0, 5);
                    angles = cameraTransform.eulerAngles;
                    angles.x = tilt;
                    cameraTransform.eulerAngles = angles;
                }
                // The bowler's z is set to a fixed value for each bowler type, and any other type
                // leaves the bowler where he is.
                if ((owner.currentBowlerType == "fast"))
                {
                    position = owner.bowler.transform.position;
                    position.z = -6.659925f;
                    owner.bowler.transform.position = position;
                }
                if ((owner.currentBowlerType == "spin"))
                {
                    position = owner.bowler.transform.position;
                    position.z = 0.66f;
                    owner.bowler.transform.position = position;
                }
                owner.mainUmpire.animation.Play("freeHit");
                // Yield stores state 2 and hands Unity a 1.5 second wait before ResetAll runs on
                // the next step.
                return Yield(2, new WaitForSeconds(1.5f));
            }
        }
    }
}
