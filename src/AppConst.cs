/*
 * Holds app-wide settings as static fields: a result title delay, ad placement names, store page
 * links and a set of ad ids. Nothing here computes anything; other classes read these values
 * directly.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class AppConst : MonoBehaviour
{	
	/// <summary>
	/// A plain static field, so any class can read it or change it while the game runs.
	/// </summary>
	public static float ResultTitleTime = 2; 

	public static readonly string UnityRewardPlaceId = "rewardedVideo";
	public static readonly string UnityInterPlaceId = "video";

    public static readonly string LikeUrl = "https://store.example/app/like-game";	
	/// <summary>
	/// Not readonly, unlike the other links, so it can be reassigned at runtime.
	/// </summary>
	public static string MoreGameUrl = "https://store.example/developer/more-games";
	public static readonly string TrickUrl = "https://store.example/app/trick-game";
	public static readonly string UnityAdId = "YOUR_UNITY_ADS_GAME_ID";

	public static readonly string AdMobID = "YOUR_ADMOB_APP_ID";
	public static readonly string AdMobBannerMed1ID = "YOUR_ADMOB_BANNER_MED1_ID";
	public static readonly string AdMobBannerMed2ID = "YOUR_ADMOB_BANNER_MED2_ID";
	public static readonly string AdMobRewardID = "YOUR_ADMOB_REWARD_ID";
	public static readonly string AdMobInterID = "YOUR_ADMOB_INTER_ID";


	public static readonly string ByteDanceAppID = "YOUR_BYTEDANCE_APP_ID";
	public static readonly string ByteDanceAppName = "作弊是不可能成功的_android";
	public static readonly string ByteDanceMed1ID = "YOUR_BYTEDANCE_MED1_ID";
	public static readonly string ByteDanceMed2ID = "YOUR_BYTEDANCE_MED2_ID";
	public static readonly string ByteDanceRewardVideoID = "YOUR_BYTEDANCE_REWARD_VIDEO_ID";
	public static readonly string ByteDanceInterID = "YOUR_BYTEDANCE_INTER_ID";
}
