using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FacebookUI : MonoBehaviour 
{
	/// <summary>
	/// Asks the plugin for the "me" profile; its reply reaches FacebookIntegrator.ReceivedGraphRequest.
	/// </summary>
	public static void GetUserName() 
	{
		FacebookAndroid.graphRequest("me", "GET", new Dictionary<string, string>());
	}
}
