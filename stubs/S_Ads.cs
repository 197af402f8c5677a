// Stand-in for the ad service that GameManager asks for a rewarded video: there is no ad network
// here, so no video is ever ready unless a test or the example sets RewardedVideoReady.
public class S_Ads
{
	public static S_Ads _instance = new S_Ads();
	public bool RewardedVideoReady;

	public bool isRewardedVideoReady()
	{
		return RewardedVideoReady;
	}
}
