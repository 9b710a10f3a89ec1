/*
 * Shared tuning values and endpoints kept as static fields on a MonoBehaviour, so other code reads
 * them directly without an instance, as Extension.SetChatText does with ChatSpeed. They cover chat
 * text speed, ad cooldown and limits, ad and exit request endpoints, store and developer page
 * links, and a list of promotion links.
 */
using UnityEngine;

public class AppConst : MonoBehaviour {
	//聊天速度
	public static readonly float ChatSpeed = 0.075f;


	public static readonly int NormalAdCd = 180;  // 3 min

	public static readonly int AdReward = 1;

	public static readonly int AdMaxCount = 20;

    public static readonly int Evaluate = 3; 

    //广告请求地址CN
    public static readonly string AdUrlCN = "http://api.studio.example/littlegame.php?gameid=78";

    //广告请求地址No- CN
    public static readonly string AdUrl = "http://api.studio-global.example/littlegame.php?gameid=78";

    //退出请求地址
    public static readonly string quitUrl = "https://api.studio.example/littlegametime.php?gameid=76&time=true";



    public static readonly string UnityRewardPlaceId = "rewardedVideo";

    public static readonly string LikeTapUrl = "https://www.taptap.com/app/100000";

    public static readonly string LikeUrl = "https://play.google.com/store/apps/details?id=com.examplestudio.takeout.ggplay";

    public static string MoreGameTapUrl = "https://www.taptap.com/developer/10000";

    public static string MoreGameUrl = "https://play.google.com/store/apps/developer?id=Example%20Studio";

    public static readonly string[] AdUrls = { 
		"http://www.studio.example/game/dreambreaker/",
		"https://play.google.com/store/apps/details?id=com.examplestudio.room14.ggplay",
		"http://www.studio.example/game/scrollescape/",
		"http://www.studio.example/game/candyescape/",
		"http://www.studio.example/game/fullmooncase/",
		"http://www.studio.example/game/planc/"
	};
}
