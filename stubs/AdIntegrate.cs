// Stands in for the ad service plugin (AdIntegrate): no network, nothing shown; it keeps whether the game asked for the ad.
using UnityEngine;

public class AdIntegrate : MonoBehaviour
{
	public static AdIntegrate instance;

	public bool Shown { get; private set; }

	protected virtual void Awake()
	{
		instance = this;
	}

	public void ShowAd()
	{
		Shown = true;
	}

	public void HideAd()
	{
		Shown = false;
	}
}
