using UnityEngine;

/*
 * インタースティシャル広告を制御するクラス
 */
public class InterstatialManager : MonoBehaviour
{
	/** パブリッシャーID */
	private const string IS_PUBLISHER = "YOUR_PUBLISHER_ID";
	/** メディアID（アド企画では「Preloadメディア」で登録する） */
	private const string IS_MEDIA = "YOUR_MEDIA_ID";
	/** インタースティシャルスポットID */
	private const string IS_SCH_SPOT = "YOUR_SPOT_ID";
	
	// Use this for initialization
	void Awake ()
	{
		// 「フルスクリーン・インタースティシャル」のパブリッシャーID、メディアID、スポットIDを登録
		IMobileSdkAdsUnityPlugin.registerFullScreen( IS_PUBLISHER, IS_MEDIA, IS_SCH_SPOT );
		// 「フルスクリーン・インタースティシャル」を開始
		IMobileSdkAdsUnityPlugin.start( IS_SCH_SPOT );
	}

	// スケジュール時に表示させる
	public void ViewInterstatial_Schedule()
	{
		// 活動時インタースティシャル表示
		IMobileSdkAdsUnityPlugin.show( IS_SCH_SPOT );
	}
}
