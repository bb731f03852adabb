/*
 * Keeps the analytics session in step with the app lifecycle. The object survives scene loads and
 * reports resume at start and on unpause, pause when backgrounded, and shutdown on quit.
 */
using UnityEngine;

public class UmengManager : MonoBehaviour {
	private bool isPause = true; 
	
	void Start () {
		DontDestroyOnLoad (gameObject);
		Umeng.Analytics.onResume(Umeng.Analytics.AppKey , Umeng.Analytics.ChannelId);
	}

	void OnApplicationPause(bool pauseStatus) {

		if(pauseStatus) {
			Umeng.Analytics.onPause();
		} else {
			Umeng.Analytics.onResume(Umeng.Analytics.AppKey , Umeng.Analytics.ChannelId);
		}

		isPause = pauseStatus; 
	} 

	void OnApplicationQuit() {
		Umeng.Analytics.onKillProcess();
	}

}
