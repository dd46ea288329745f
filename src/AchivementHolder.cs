/*
 * Queues achievement IDs and shows them one at a time on a trophy panel that slides in, holds and
 * slides out. Each ID is also passed to the Facebook poster when posting is on. PushId appends to
 * the queue, saves the achievement list, and starts the cycle only when none is running.
 * StartAnimation takes the oldest ID, sets the trophy state and caption, and launches the
 * slide-in. iTween completion callbacks chain ShowAchievement to Shown to GOHidden, which calls
 * StartAnimation again, so the queue drains itself and isAnimating turns false only once it is
 * empty.
 */
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class AchivementHolder : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts reach the most recently awakened holder through it.
    /// </summary>
    public static AchivementHolder instance;
    public UIStateToggleBtn Trophy;
    public SpriteText DescText;
    /// <summary>
    /// First-in, first-out queue of IDs waiting to be shown: PushId appends at the end and
    /// StartAnimation removes index 0.
    /// </summary>
    private Array AchievedIDs;
    /// <summary>
    /// True from the moment a trophy starts until the queue is found empty, so a second slide chain
    /// is not started over the first.
    /// </summary>
    private bool isAnimating;
    private int CurrentID;

    public AchivementHolder()
    {
        AchievedIDs = new Array();
    }

    protected virtual void Awake()
    {
        instance = this;
    }

    protected virtual void Start()
    {
        Trophy.controlIsEnabled = false;
    }

    public virtual void PushId(int ID)
    {
        // In the free version nothing is queued or saved, but the Facebook post below still runs.
        if (!CONTROLLER.isFreeVersion)
        {
            print(RuntimeServices.op_Addition("ReceivedID = ", ID));
            AchievedIDs.Push(ID);
            // The save comes after the Push, so it runs with the new ID already in the queue.
            SavePlayerPrefs.SetAchievementList();
            // If a chain is already running, the new ID waits and is picked up when GOHidden calls
            // StartAnimation.
            if (!isAnimating)
            {
                StartAnimation();
            }
        }
        if (CONTROLLER.postToFB == true && FacebookIntegrator.instance != null)
        {
            FacebookIntegrator.instance.PostToFacebook(ID);
        }
    }

    private void StartAnimation()
    {
        if (AchievedIDs.length > 0)
        {
            // The queue holds boxed values, so the head is unboxed back to an int before use.
            CurrentID = RuntimeServices.UnboxInt32(AchievedIDs[0]);
            AchievedIDs.Splice(0, 1, new object[0]);
            string stateName = null;
            // State names are two digits: ID 7 gives "07", ID 12 gives "12".
            if (CurrentID < 10)
            {
                stateName = RuntimeServices.op_Addition("0", CurrentID);
            }
            else
            {
                stateName = RuntimeServices.op_Addition(string.Empty, CurrentID);
            }
            Trophy.SetToggleState(stateName);
            isAnimating = true;
            ShowAchievement();
            DescribeText();
        }
        else
        {
            // Reached when GOHidden finds no more IDs; this lets the next PushId start a fresh
            // chain.
            isAnimating = false;
        }
    }

    private void DescribeText()
    {
        // IDs outside 0 to 25 match no branch, leaving the previous caption in place.
        if (CurrentID == 0)
        {
            DescText.Text = "Runs Margin";
        }
        else if (CurrentID == 1)
        {
            DescText.Text = "Hatrick Fours";
        }
        else if (CurrentID == 2)
        {
            DescText.Text = "Maiden Over Wicket";
        }
        else if (CurrentID == 3)
        {
            DescText.Text = "Good runrate";
        }
        else if (CurrentID == 4)
        {
            DescText.Text = "Century";
        }
        else if (CurrentID == 5)
        {
            DescText.Text = "Good strike";
        }
        else if (CurrentID == 6)
        {
            DescText.Text = "50% Over Remaining";
        }
        else if (CurrentID == 7)
        {
            DescText.Text = "Half century";
        }
        else if (CurrentID == 8)
        {
            DescText.Text = "Hatrick sixes";
        }
        else if (CurrentID == 9)
        {
            DescText.Text = "Won Match";
        }
        else if (CurrentID == 10)
        {
            DescText.Text = "Six continous wickets";
        }
        else if (CurrentID == 11)
        {
            DescText.Text = "Hatrick wickets";
        }
        else if (CurrentID == 12)
        {
            DescText.Text = "12 sixes";
        }
        else if (CurrentID == 13)
        {
            DescText.Text = "Six Continous fours";
        }
        else if (CurrentID == 14)
        {
            DescText.Text = "Six Continous sixes";
        }
        else if (CurrentID == 15)
        {
            DescText.Text = "No loss win";
        }
        else if (CurrentID == 16)
        {
            DescText.Text = "Won 10 Matches";
        }
        else if (CurrentID == 17)
        {
            DescText.Text = "Lost match";
        }
        else if (CurrentID == 18)
        {
            DescText.Text = "Maiden over";
        }
        else if (CurrentID == 19)
        {
            DescText.Text = "Golden duck";
        }
        else if (CurrentID == 20)
        {
            DescText.Text = "20 runs";
        }
        else if (CurrentID == 21)
        {
            DescText.Text = "Hatrick sixes";
        }
        else if (CurrentID == 22)
        {
            DescText.Text = "No boundries";
        }
        else if (CurrentID == 23)
        {
            DescText.Text = "6 wides";
        }
        else if (CurrentID == 24)
        {
            DescText.Text = "All out";
        }
        else if (CurrentID == 25)
        {
            DescText.Text = "Lost 3 matches";
        }
    }

    private void ShowAchievement()
    {
        // The panel jumps up to y 1100, then tweens in one second down to y 300; iTween calls
        // Shown on this object when done.
        gameObject.transform.localPosition = new Vector3(0, 1100, 0.1f);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("position", new Vector3(0, 300, 0.1f));
        hashtable.Add("time", 1);
        hashtable.Add("islocal", true);
        hashtable.Add("oncomplete", "Shown");
        hashtable.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, hashtable);
    }

    public virtual void Shown()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("position", new Vector3(0, 1100, 0.1f));
        // Holds for four seconds before the one-second slide back to y 1100, so each trophy takes
        // about six seconds in all.
        hashtable.Add("delay", 4);
        hashtable.Add("time", 1);
        hashtable.Add("islocal", true);
        hashtable.Add("oncomplete", "GOHidden");
        hashtable.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, hashtable);
    }

    public virtual void GOHidden()
    {
        // Continues the chain with the next queued ID, or ends it by clearing isAnimating.
        StartAnimation();
    }
}
