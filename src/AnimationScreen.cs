/*
 * Plays a one-off pop animation for a numbered state. The object rests hidden, snaps to invisible
 * at zero scale, then is shown, grows and fades in over half a second. It holds for a second,
 * fades out, and hides again before telling GameModel the animation is over. Each step is started
 * by the iTween completion callback of the step before it.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class AnimationScreen : MonoBehaviour
{
    public static AnimationScreen instance;
    public UIStateToggleBtn animObj;

    protected virtual void Awake()
    {
        instance = this;
        Hide(true);
    }

    public virtual void addEventListener()
    {
        animObj.controlIsEnabled = false;
    }

    public virtual void StartAnimation(int type)
    {
        // Type 3 selects the toggle state "State 3".
        string targetState = RuntimeServices.op_Addition("State ", type);
        animObj.SetToggleState(targetState);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("scale", new Vector3(0, 0, 0));
        // Zero-time fade and scale reset the object so it grows from nothing; completion moves on
        // to FadeOutCompleted.
        hashtable.Add("time", 0);
        hashtable.Add("oncomplete", "FadeOutCompleted");
        hashtable.Add("oncompletetarget", gameObject);
        iTween.FadeTo(animObj.gameObject, 0, 0);
        iTween.ScaleTo(animObj.gameObject, hashtable);
    }

    public virtual void FadeOutCompleted()
    {
        Hide(false);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("scale", new Vector3(1, 1, 0));
        hashtable.Add("time", 0.5f);
        hashtable.Add("oncomplete", "FadeInCompleted");
        hashtable.Add("oncompletetarget", gameObject);
        iTween.FadeTo(animObj.gameObject, 1, 0.5f);
        iTween.ScaleTo(animObj.gameObject, hashtable);
    }

    public virtual IEnumerator FadeInCompleted()
    {
        Hashtable fadeHash = new Hashtable();
        fadeHash.Add("alpha", 0);
        fadeHash.Add("time", 0.5f);
        fadeHash.Add("oncomplete", "StopAnimation");
        fadeHash.Add("oncompletetarget", gameObject);
        // The object stays fully visible for one second before the half-second fade to alpha 0
        // begins.
        yield return new WaitForSeconds(1);
        iTween.FadeTo(animObj.gameObject, fadeHash);
    }

    public virtual void StopAnimation()
    {
        Hide(true);
        // GameModel is told only after the object has been moved back to the hidden position.
        GameModel.instance.AnimationCompleted();
    }

    public virtual void Hide(bool hide)
    {
        if (hide == true)
        {
            gameObject.transform.localPosition = CONTROLLER.HIDEPOS;
        }
        else
        {
            gameObject.transform.localPosition = CONTROLLER.SHOWPOS;
        }
    }
}
