/*
 * Forwards ad and toast requests to the Android activity taken from UnityPlayer.currentActivity,
 * calling its methods by name. Three static flags gate these calls: interstitial and video
 * requests return early when their flag is false, and the banner flag blocks a second show until
 * close. On Start, the component downloads comma-separated text whose first two fields can turn
 * interstitials and videos off for the session.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class YAdsController : MonoBehaviour {
	public static bool isInsertOpen = true;
	public static bool isVideoOpen = true;
	public static bool isBannerOpen = false;
	public static class InsertAdType { public const int 结算_普通插屏 = 0; }
	// Use this for initialization
	void Start() {
		Debug.Log("yyy YAdsController  " + this.gameObject.name);
		// The object survives scene loads only when a GameObject named UnityCallback is present.
		if (GameObject.Find("UnityCallback"))
		{
			DontDestroyOnLoad(transform.gameObject);
		}
		StartCoroutine(GetOpen());
		// The flag is static and outlives the instance, so each Start marks the banner closed
		// again.
		isBannerOpen = false;
	}
	public static void ShowToast(string message)
	{
		AndroidJavaClass mandroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = mandroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("ShowToast", message);
		Debug.Log("YAdsController ShowToast " + message);
	}

	public static void Exit()
	{
		Debug.Log("YAdsController Exit ");
		AndroidJavaClass mandroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = mandroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("logout");
	}
	public static void ShowInsert(int type, string desc)
	{
		if (!isInsertOpen)
		{
			Debug.Log("insert is close");
			return;
		}
		Debug.Log("YAdsController InsertClick" + type);
		AndroidJavaClass mandroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = mandroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("showInteractionAD", type, desc);
	}
	public static void ShowVideo(int type, string desc)
	{
		if (!isVideoOpen)
		{
			Debug.Log("video is close");
			return;
		}
		Debug.Log("YAdsController InsertClick" + type);
		AndroidJavaClass mandroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); AndroidJavaObject currentActivity = mandroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"); currentActivity.Call("showRewardVideo", type, desc);
	}
	/// <summary>
	/// Only the exact text success is logged; any other message does nothing.
	/// </summary>
	public void RoleRevival(string msg)
	{
		if (msg == "success")
		{
			Debug.Log("激励视频成功");
		}
	}


	IEnumerator GetOpen()
	{

		var www = new WWW("http://c.switch.example/Res/unity3d/switch/hcrkd_switch.txt");
		yield return www;
		while (!www.isDone)
		{
			yield return new WaitForEndOfFrame();
		}
		Debug.Log(www.text);
		// On a network error both flags keep their defaults. The flags are only ever cleared here,
		// never set back to true. For example, "2,1" disables only interstitials, and "2" disables
		// interstitials while the length check skips the missing video field.
		if (www.error == null)
		{
			string[] allData = www.text.Split(',');
			if (allData[0] == "2")//插屏
			{
				isInsertOpen=false;
			}
			if (allData.Length > 1 && allData[1] == "2")//视频
			{
				isVideoOpen=false;
			}
		}
	}

	/// <summary>
	/// While the flag is true, repeated calls return early. The flag is set after the native call
	/// and cleared only by closeBannerAD.
	/// </summary>
	public static void showBannerAD(string Position) {
		if (isBannerOpen == true) {
			Debug.Log("BannerIsOpen");
			return;
		}
		AndroidJavaClass mandroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = mandroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("showBannerAD", Position);
		isBannerOpen = true;
		Debug.Log("YAdsController showBannerAD " + Position);
	}
	/// <summary>
	/// Closes even if no banner was shown, then resets the flag so the next show goes through.
	/// </summary>
	public static void closeBannerAD() {
		Debug.Log("YAdsController closeBannerAD ");
		AndroidJavaClass mandroidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = mandroidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("closeBannerAD");
		isBannerOpen = false;
	}
}
