// Stand-ins for the ad networks and the cross-promotion service: none is reachable here, so each ad
// is only printed, and no network has a video unless a test sets one.
using UnityEngine;

public class AdsInappManager : MonoBehaviour
{
	public bool chartboostHasVideo;
	public bool leadboltHasVideo;
	public bool unityAdsHasVideo;

	public void showInterstitialAd () { Debug.Log ("Ad: interstitial"); }
	public void showVideoAd () { Debug.Log ("Ad: video"); }
	public void showMoreApps () { Debug.Log ("Ad: more apps"); }
	public void showRateUs () { Debug.Log ("Ad: rate us"); }
	public bool _isChartboostHasRewardedVideo () { return chartboostHasVideo; }
	public bool isLeadboltVideoAvailable () { return leadboltHasVideo; }
	public bool isUnityAdsVideoAvailable () { return unityAdsHasVideo; }
}

public class CrossPromotion : MonoBehaviour
{
	public void showCPInterstatial () { Debug.Log ("Cross promotion: interstitial"); }
	public void showCPIcon () { Debug.Log ("Cross promotion: icon shown"); }
	public void hideCPIcon () { Debug.Log ("Cross promotion: icon hidden"); }
}
