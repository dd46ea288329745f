/*
 * Connects the game to Facebook on Android: it starts the plugin, handles login and logout by
 * updating and saving the CONTROLLER settings, stores the user's name, and turns an achievement ID
 * into a wall post. PostToFacebook picks a message for the ID, then PostToUserWall adds a caption
 * from FBCaption and GetOverForFB and sends a graph POST to the user's feed. The message, caption
 * and picture all read AchivedID, which PostToFacebook sets first, so PostToUserWall relies on
 * running after it. The object survives scene loads and is reached through the static instance.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class FacebookIntegrator : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; AchivementHolder checks it for null before posting.
    /// </summary>
    public static FacebookIntegrator instance;
    /// <summary>
    /// Post title built by PostToFacebook and read by PostToUserWall as the "name" parameter.
    /// </summary>
    private string facebookStr;
    /// <summary>
    /// Last ID passed to PostToFacebook; FBCaption and the picture choice in PostToUserWall read
    /// it.
    /// </summary>
    private int AchivedID;

    protected virtual void Awake()
    {
        instance = this;
        // Kept across scene loads so the login state and the event subscription below carry on
        // between scenes.
        Object.DontDestroyOnLoad(gameObject);
        // The plugin is initialised only if a network is reachable at wake-up; Awake runs once, so
        // this method does not retry later.
        if (Application.internetReachability != NetworkReachability.NotReachable) {
            Debug.Log("FacebookAndroid Init");
            FacebookAndroid.init("YOUR_FACEBOOK_APP_ID");
        }
    }

    protected virtual void OnEnable()
    {
        // Every successful graph request raises ReceivedGraphRequest, including the feed posts
        // sent by PostToUserWall.
        FacebookAndroidManager.graphRequestDidSucceedEvent += ReceivedGraphRequest;
    }

    public virtual void login()
    {
        // Asks for the posting and offline access permissions in the login dialog.
        FacebookAndroid.showLoginDialog(new string[] {
            "publish_stream",
            "offline_access"
        });
    }

    public virtual void SuccessfulLogin()
    {
        // The log shows the value from before this login, since it is set to 1 on the next line.
        Debug.Log(RuntimeServices.op_Addition("SuccessfulLogin :: ", CONTROLLER.FacebookVal));
        CONTROLLER.FacebookVal = 1;
        CONTROLLER.postToFB = true;
        // Settings are saved after both flags change, so the stored state has the user logged in
        // with posting on.
        SavePlayerPrefs.SetSettingsList();
        GetUserName();
    }

    public virtual void LogOutFB()
    {
        // Both flags are cleared and saved before the plugin logout, so later PushId and
        // PostToUserWall calls skip posting.
        CONTROLLER.FacebookVal = 0;
        CONTROLLER.postToFB = false;
        SavePlayerPrefs.SetSettingsList();
        FacebookAndroid.logout();
    }

    /// <summary>
    /// Shows the failure text in a newly created popup; nothing in this method removes the popup
    /// again.
    /// </summary>
    public virtual void authDidFail(string error)
    {
        GameObject errorPrefab = (GameObject) Resources.Load("Prefabs/ErrorPopup");
        GameObject errorPopup = (GameObject) Object.Instantiate(errorPrefab);
        errorPopup.name = "ErrorPopup";
        // The position is set one axis at a time because localPosition returns a copy of the
        // struct; the end result is local (0, 0, 0.5).
        Vector3 localPosition = errorPopup.transform.localPosition;
        localPosition.x = 0;
        errorPopup.transform.localPosition = localPosition;
        localPosition = errorPopup.transform.localPosition;
        localPosition.y = 0;
        errorPopup.transform.localPosition = localPosition;
        localPosition = errorPopup.transform.localPosition;
        localPosition.z = 0.5f;
        errorPopup.transform.localPosition = localPosition;
        ErrorMsg errorMsg = (ErrorMsg) errorPopup.GetComponent("ErrorMsg");
        // The text is shown only if the popup has an ErrorMsg component; otherwise the popup
        // appears without the message.
        if (errorMsg != null)
        {
            errorMsg.DisplayError(error);
        }
    }

    public virtual void GetUserName()
    {
        FacebookUI.GetUserName();
    }

    public virtual void ReceivedGraphRequest(object reply)
    {
        // The reply arrives as an untyped object. The name is taken only when the reply is a table
        // whose name is present and not empty, so other replies leave username as it was.
        Hashtable hashtable = reply as Hashtable;
        Debug.Log("ReceivedGraphRequest :: ");
        if (hashtable != null && hashtable["name"] != null && hashtable["name"].ToString() != string.Empty)
        {
            CONTROLLER.username = hashtable["name"].ToString();
        }
    }

    public virtual void ReceivedUserName(string username)
    {
        // Overwrites the name with no empty check, unlike ReceivedGraphRequest.
        CONTROLLER.username = username;
    }

    public virtual void PostToFacebook(int ID)
    {
        // Stored so that FBCaption and PostToUserWall, run later in this same call, see the same
        // ID.
        AchivedID = ID;
        // Reset so an ID outside 0 to 25 leaves only the " in WCC." suffix as the title.
        facebookStr = string.Empty;
        // IDs 0 to 16 are worded as a Hall of Fame trophy and 17 to 25 as Hall of Shame. Each has
        // a full-version wording that names the trophy and a free-version wording without it. For
        // example, ID 9 in the free version yields the username followed by " had won a match in
        // WCC.".
        if (AchivedID == 0)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for winning a match by more than 50 runs");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had won a match by more than 50 runs");
            }
        }
        else if (AchivedID == 1)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for hitting hattrick fours");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Wow! ", CONTROLLER.username), " had scored hattrick fours");
            }
        }
        else if (AchivedID == 2)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for maiden over wicket");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " bowled a maiden over wicket");
            }
        }
        else if (AchivedID == 3)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for scoring more than 10 runs per over in a innings");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had scored more than 10 runs per over in a innings");
            }
        }
        else if (AchivedID == 4)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Kudos to ", CONTROLLER.username), " on scoring a ton and recieved trophy in Hall of Fame for well deserved century");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(RuntimeServices.op_Addition("Kudos to ", CONTROLLER.username), " on scoring a well deserved century");
            }
        }
        else if (AchivedID == 5)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for scoring with a strike rate of more than 300");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had scored with a strike rate of more than 300");
            }
        }
        else if (AchivedID == 6)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for winning a match with half of the total overs remaining");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had won a match with half of the total overs remaining");
            }
        }
        else if (AchivedID == 7)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for scoring zesty half century");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had scored a zesty half century");
            }
        }
        else if (AchivedID == 8)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for hitting hattrick sixes");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had hit hattrick sixes");
            }
        }
        else if (AchivedID == 9)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for winning a match");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had won a match");
            }
        }
        else if (AchivedID == 10)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for taking six wickets in a row");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had taken six wickets in a row");
            }
        }
        else if (AchivedID == 11)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for taking hattrick wickets");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had taken hattrick wickets");
            }
        }
        else if (AchivedID == 12)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for hitting more than 12 sixes in a match");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had smashed more than 12 sixes in a match");
            }
        }
        else if (AchivedID == 14)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for hitting 6 sixes in a row");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had cleared boundaries 6 times in a row");
            }
        }
        else if (AchivedID == 13)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for hitting 6 fours in a row");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had willowed 6 fours in a row");
            }
        }
        else if (AchivedID == 15)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for winning a match without losing a wicket");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had won a match without losing a wicket");
            }
        }
        else if (AchivedID == 16)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had received a trophy in Hall of Fame for winning 10 matches in a row! Champion of the champions");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had won 10 matches in a row! Champion of the champions");
            }
        }
        else if (AchivedID == 17)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for losing a match");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had lost a match");
            }
        }
        else if (AchivedID == 18)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for giving maiden over");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has given a maiden over");
            }
        }
        else if (AchivedID == 19)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for Golden Duck in a innings");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has got out for golden duck");
            }
        }
        else if (AchivedID == 20)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for giving away more than 20 runs in an over");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has given away more than 20 runs in an over");
            }
        }
        else if (AchivedID == 21)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for giving hattrick sixes to opponent");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has given hattrick sixes to opponent");
            }
        }
        else if (AchivedID == 22)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for scoring without a boundary in an innings");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has completed an innings without scoring a boundary");
            }
        }
        else if (AchivedID == 23)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for bowling more than six wides in a game");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has bowled six wides in a game");
            }
        }
        else if (AchivedID == 24)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for getting allout in an innings");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has got allout in an innings");
            }
        }
        else if (AchivedID == 25)
        {
            if (!CONTROLLER.isFreeVersion)
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " had added a trophy in Hall of Shame for losing three matches in a row! Loser");
            }
            else
            {
                facebookStr = RuntimeServices.op_Addition(CONTROLLER.username, " has lost three matches in a row! Loser");
            }
        }
        // The suffix is added for every ID, after whichever branch ran above.
        facebookStr = RuntimeServices.op_Addition(facebookStr, " in WCC.");
        // The post goes out only if postToFB is true when PostToUserWall runs.
        PostToUserWall();
    }

    private string FBCaption()
    {
        // Starts with the score and the batting team's overs, giving "The score is " plus ScoreStr
        // plus " in 4.3 overs. " for 27 balls.
        string text =
            RuntimeServices.op_Addition(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition("The score is ", GameModel.ScoreStr),
                    " in "),
                GetOverForFB());
        // Only Hall of Fame IDs 0 to 16 get a challenge line; shame IDs end with the overs text.
        if (AchivedID <= 16)
        {
            // Integer Range excludes the upper bound, so values 0 to 9 each pick one of the ten
            // lines below with equal chance.
            int randomFBCaption = UnityEngine.Random.Range(0, 10);
            if (randomFBCaption == 0)
            {
                text = RuntimeServices.op_Addition(text, "Have a go.");
            }
            else if (randomFBCaption == 1)
            {
                text = RuntimeServices.op_Addition(text, "Want to try?");
            }
            else if (randomFBCaption == 2)
            {
                text = RuntimeServices.op_Addition(text, "Dare to better his performance.");
            }
            else if (randomFBCaption == 3)
            {
                text = RuntimeServices.op_Addition(text, "Dare to better his score?");
            }
            else if (randomFBCaption == 4)
            {
                text = RuntimeServices.op_Addition(text, "That's it! But, you could better it. Want to try?");
            }
            else if (randomFBCaption == 5)
            {
                text = RuntimeServices.op_Addition(text, "Fantastic! Surely it doesn't get better than this? Or, could you?");
            }
            else if (randomFBCaption == 6)
            {
                text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition("Blast ", CONTROLLER.username), " out of the stadium! Have a go at WCC."));
            }
            else if (randomFBCaption == 7)
            {
                text = RuntimeServices.op_Addition(text, RuntimeServices.op_Addition(RuntimeServices.op_Addition("Blast ", CONTROLLER.username), " score! Try your hand at WCC."));
            }
            else if (randomFBCaption == 8)
            {
                text = RuntimeServices.op_Addition(text, "Think you could better it?");
            }
            else if (randomFBCaption == 9)
            {
                text = RuntimeServices.op_Addition(text, "Smash it mate! Take the challenge and better the score.");
            }
        }
        return text;
    }

    private string GetOverForFB()
    {
        // Converts balls to cricket notation: 27 balls give 27 / 6 = 4 overs and 27 % 6 = 3 balls,
        // so "4.3 overs. ".
        int overs = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls / 6;
        int balls = CONTROLLER.TeamList[CONTROLLER.BattingTeamIndex].currentMatchBalls % 6;
        // The remainder is always 0 to 5, so the text never reads like 4.6 overs.
        return RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(overs, "."), balls), " overs. ");
    }

    private void PostToUserWall()
    {
        // Checked here as well, so nothing is posted after LogOutFB even when PostToFacebook is
        // called.
        if (CONTROLLER.postToFB == true)
        {
            // The caption is built first and reads the current score and AchivedID at this moment.
            string caption = FBCaption();
            string urlStr = "me/feed";
            string requestType = "POST";
            string pictureUrl = "http://images.example/facebook/fanpages/wcc/images/World_Cricket_Championship.jpg";
            // The free version uses one shared image; the full version uses a per-achievement PNG
            // named by the ID, such as 4.png for ID 4.
            if (!CONTROLLER.isFreeVersion)
            {
                pictureUrl = RuntimeServices.op_Addition(RuntimeServices.op_Addition("http://images.example/facebook/fanpages/wcc/images/", AchivedID), ".png");
            }
            // name carries the achievement message, caption the score line, and link and picture
            // point the post back to the game's pages.
            System.Collections.Generic.Dictionary<string, string> params_ = new System.Collections.Generic.Dictionary<string, string>();
            params_.Add("name", facebookStr);
            params_.Add("picture", pictureUrl);
            params_.Add("link", "http://www.facebook.com/WorldCricketChampionship?sk=app_YOUR_FACEBOOK_APP_ID");
            params_.Add("caption", caption);
            print(RuntimeServices.op_Addition("listing = ", params_));
            // A POST to the "me/feed" graph path publishes to the logged-in user's own wall.
            FacebookAndroid.graphRequest(urlStr, requestType, params_);
        }
    }
}
