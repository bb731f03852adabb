/*
 * Static bridge from game code to the Android activity and the analytics library. Each Android
 * wrapper fetches UnityPlayer's currentActivity and calls a Java method by name, doing nothing on
 * other platforms. The level-statistics wrappers forward to Umeng.GA on every platform.
 * Interstitials are gated by the stored "isNoADs" flag and by soundControl's shared isAdShow flag.
 */
using UnityEngine;

public class UseAndroidMethod : MonoBehaviour {

	/*Banner View Static Position*/
	public static int START = 100;
	public static int PAUSE = 101;
	public static int PASSLEVEL = 102;
	public static int EXIT = 103;
	public static int OTHER = 104;

	public static UseAndroidMethod myuse;
	/// <summary>
	/// These values match the android.view.Gravity constants, so they can be passed to the Java
	/// side as layout gravity.
	/// </summary>
	public const int TOP = 48;//top center
	public const int BOTTOM = 80;//bottom center

	public const int LEFT=3;//left
	public const int CENTER_VERTICAL = 16;
	public const int RIGHT=5;// right
	public const int FILL_VERTICAL =  112 ;

	public const int CENTER_HORIZONTAL = 1;// define public static in android
	
	//ads
	public static  void DisplayInterstitial(){
		if(PlayerPrefs.GetInt("isNoADs")==0){
			if(soundControl.getInstance().isAdShow==true){
				soundControl.getInstance().isAdShow=false;
				if (Application.platform == RuntimePlatform.Android) {
					AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
					AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
					jo.Call ("displayInterstitial");
				}
			}
		}
		
	}
	
	
	public static  void destroyBanner(){
		
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("destroyBanner");
		}
	}
	
	/// <summary>
	/// Unlike destroyBanner, this respects the no-ads purchase.
	/// </summary>
	public static  void initSmartBanner(){
		
		if(PlayerPrefs.GetInt("isNoADs")==0){
			if (Application.platform == RuntimePlatform.Android) {
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
				jo.Call ("initSmartBanner");
			}
		}
	}
	
	public static  void showVideoAD(){
		
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("showVideoAD");
		}
	}
	
	
	public static  void threelevel(){
		
		if (Application.platform == RuntimePlatform.Android) {
			
		}
	}
	
	public static void HideBanner(){
		
		if (Application.platform == RuntimePlatform.Android) {
			
		}
		
	}
	
	public static  void DisPlayBannerWithPosition(int PositionX,int PositionY){
		
		if (Application.platform == RuntimePlatform.Android) {
			
		}
		
	}
	
	//facebook
	public static  void facebook(){
		
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("facebook");
		}
	}
	
	
	/*Exit*/
	public static  void Exit(){
		// Runs first, so the exit dialog may be preceded by an interstitial, subject to the same
		// gating.
		DisplayInterstitial ();
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("showExit");
		}
	}
	
	// --- rate
	public static  void Rate(){
		
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("rate");
		}
	}
	//--pay
	public static void googlePay(string id){
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
			jo.Call ("googlePay",id);
		}
		
		
	}
	
	
	//--statistics
	public static  void startLevel(string level){
		
		Umeng.GA.StartLevel (level);
		
	}
	
	public static  void finishLevel(string level){
		
		Umeng.GA.FinishLevel (level);
	}
	
	public static  void failLevel(string level){
		
		Umeng.GA.FailLevel (level);
	}
	
}
