// Stands in for the Facebook plugin for Android (FacebookAndroid, FacebookAndroidManager). No network: the account
// is a setting (AccountName), the "me" request is answered from it, and wall posts are kept in Posts. The login
// dialog answers as the native plugin does, by a message to the object named Receiver: "SuccessfulLogin", or
// "authDidFail" with LoginError when that setting is given.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class FacebookAndroid
{
	// Settings and what the game asked for, for the host and tests.
	public static string AccountName = "Player";
	public static string AccountId = "1";
	public static string Receiver = "FacebookIntegrator";
	public static string LoginError;
	public static bool LoggedIn;
	public static List<Dictionary<string, string>> Posts = new List<Dictionary<string, string>>();

	public static void init(string appId)
	{
	}

	public static void showLoginDialog(string[] permissions)
	{
		LoggedIn = LoginError == null;
		GameObject receiver = GameObject.Find(Receiver);
		if (receiver == null) return;
		if (LoggedIn) receiver.SendMessage("SuccessfulLogin");
		else receiver.SendMessage("authDidFail", LoginError);
	}

	public static void logout()
	{
		LoggedIn = false;
	}

	// A "me" GET answers with the account's name and id; a "me/feed" POST keeps the post and answers with its id.
	public static void graphRequest(string graphPath, string httpMethod, Dictionary<string, string> parameters)
	{
		if (!LoggedIn) return;
		Hashtable reply = new Hashtable();
		if (httpMethod == "GET" && graphPath == "me")
		{
			reply["name"] = AccountName;
			reply["id"] = AccountId;
		}
		else if (httpMethod == "POST" && graphPath == "me/feed")
		{
			Posts.Add(new Dictionary<string, string>(parameters));
			reply["id"] = AccountId + "_" + Posts.Count;
		}
		else return;
		FacebookAndroidManager.Succeeded(reply);
	}

	// Host: back to the first state (no login, no posts, no listeners).
	public static void Reset()
	{
		AccountName = "Player";
		AccountId = "1";
		Receiver = "FacebookIntegrator";
		LoginError = null;
		LoggedIn = false;
		Posts.Clear();
		FacebookAndroidManager.Clear();
	}
}

public static class FacebookAndroidManager
{
	public static event Action<object> graphRequestDidSucceedEvent;

	internal static void Succeeded(object reply)
	{
		if (graphRequestDidSucceedEvent != null) graphRequestDidSucceedEvent(reply);
	}

	internal static void Clear()
	{
		graphRequestDidSucceedEvent = null;
	}
}
