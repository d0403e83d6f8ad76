// Stand-in for the ad and billing SDK the game called on the device. Every rewarded ad counts as
// watched, and the answer comes on a later frame, as the SDK's own message does after its ad.
// Billing always answers unpaid: nothing is ever bought here.
using System.Collections;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
	public static SDKManager _instance;

	/// <summary>
	/// What the SDK reports of the ads and purchases; 0 here, so no ad is preloaded.
	/// </summary>
	public int AdsNum = 0;
	public bool IsBuy = false;
	/// <summary>
	/// The purchase to reissue; "-1" means none.
	/// </summary>
	public string BuChangNum = "-1";

	void Awake ()
	{
		_instance = this;
	}

	public void SetJudgmentNumberAds (string key)
	{
		print ("SDK: menu ad asked for key " + key);
	}

	public void PreLoadVideo ()
	{
		print ("SDK: preload video asked");
	}

	/// <summary>
	/// A rewarded ad: watched, then "TRUE" goes to GetAdsClickCallBack on the GameController.
	/// </summary>
	public void SetJudgmentAds ()
	{
		StartCoroutine (Answer ("GameController", "GetAdsClickCallBack", "TRUE"));
	}

	/// <summary>
	/// A rewarded ad played at once; for 1 (the revive) the answer goes to the Player's
	/// AdsSecondLifeClickCallback.
	/// </summary>
	public void DirectCallAds (int num)
	{
		if (num == 1) {
			StartCoroutine (Answer ("Player", "AdsSecondLifeClickCallback", "TRUE"));
		} else {
			StartCoroutine (Answer ("GameController", "GetAdsClickCallBack", "TRUE"));
		}
	}

	/// <summary>
	/// Billing for pack 11, 12 or 13: answers unpaid ("FALSE"), so nothing is granted.
	/// </summary>
	public void JiFeiMoneyAds (int num)
	{
		print ("SDK: purchase " + num + " not paid");
		StartCoroutine (Answer ("GameController", "GetAdsClickCallBack", "FALSE"));
	}

	// The ad or purchase asked last; an answer still pending when another is asked is dropped, as
	// the device's ad covers the screen until it answers.
	int asked;

	IEnumerator Answer (string target, string method, string answer)
	{
		int mine = ++asked;
		yield return null;
		if (mine != asked) {
			yield break;
		}
		GameObject go = target == "Player" ? GameObject.FindGameObjectWithTag ("Player") : GameObject.Find (target);
		go.SendMessage (method, answer);
	}
}
