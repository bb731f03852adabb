/*
 * Runs at startup: it shows the first logo, seeds saved progress on a fresh install, refills lives
 * that ran out, spawns the music object and starts Umeng analytics. Two fade chains follow.
 * gpLogoend reverses the first logo's fade and hands off to gpLogoend2, which loads the menu
 * scene. loogend does the same for the second logo and hands off to startGame. All progress lives
 * in PlayerPrefs keys that the other scripts read and write.
 */
using System;
using UnityEngine;
public class loading : MonoBehaviour {
    public GameObject music_prefab;
    public GameObject gplogo;
    public GameObject logo;
    // Use this for initialization
    void Start () {
        gplogo.SetActive(true);

        // PlayerPrefs.GetInt returns 0 for a missing key, so a level of 0 means no progress has
        // been saved yet; level 1 is the lowest value written back.
        if(PlayerPrefs.GetInt("miverix_level")==0)//第一次进入游戏或封装之后第一次进入
        {
                PlayerPrefs.SetInt("miverix_level", 1);
                PlayerPrefs.SetInt("miverix_useLevel", 1);
                PlayerPrefs.SetInt("chooseLevel", 1);
                PlayerPrefs.SetInt("music", 1);//开启音乐
                PlayerPrefs.SetInt("miverixLife",30);
                PlayerPrefs.SetInt("lifeOver", 0);
                PlayerPrefs.SetInt("isNoADs", 0);
        }

        // Lives are restored here only when lifeOver is 1, and elapsed time is compared by day of
        // year and by clock hour, so minutes are ignored.
        if(PlayerPrefs.GetInt("lifeOver")==1)
        {
           int  day = DateTime.Now.DayOfYear;
            int oldDay = PlayerPrefs.GetInt("overDay");
            if (day != oldDay)//跨天了
            {
                PlayerPrefs.SetInt("miverixLife", 30);
                PlayerPrefs.SetInt("lifeOver", 0);
            }
            else//没跨天
            {
                int hour = DateTime.Now.Hour;
                int oldHour = PlayerPrefs.GetInt("overHour");
                // Example: out at 14:xx with 5 lives and reopened at 16:xx the same day gives 2,
                // so life becomes 25 and overHour moves to 16; reopened at 15:xx instead gives 1
                // and life 15.
                int passedHours = hour - oldHour;
                if (passedHours >= 3)//跨过3个小时-(生命加满)
                {
                    PlayerPrefs.SetInt("miverixLife", 30);
                    PlayerPrefs.SetInt("lifeOver", 0);
                }
                else if (passedHours == 2)//跨过两个小时，（加20）
                {
                    PlayerPrefs.SetInt("miverixLife", PlayerPrefs.GetInt("miverixLife") + 20);
                    if (PlayerPrefs.GetInt("miverixLife") > 30)
                    {//大于30
                        PlayerPrefs.SetInt("miverixLife", 30);
                        PlayerPrefs.SetInt("lifeOver", 0);
                    }
                    else
                    {
                        // Restarting the hour count from now keeps hours already granted from
                        // being counted again on the next launch.
                        PlayerPrefs.SetInt("overHour", DateTime.Now.Hour);
                        PlayerPrefs.SetInt("lifeOver", 1);
                    }
                }
                else if (passedHours == 1)//跨过一个小时（加10）
                {
                    PlayerPrefs.SetInt("miverixLife", PlayerPrefs.GetInt("miverixLife") + 10);
                    if (PlayerPrefs.GetInt("miverixLife") > 30)
                    {//大于30
                        PlayerPrefs.SetInt("miverixLife", 30);
                        PlayerPrefs.SetInt("lifeOver", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("overHour", DateTime.Now.Hour);
                        PlayerPrefs.SetInt("lifeOver", 1);
                    }

                }

            }
        }
        Instantiate(music_prefab);

         Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "miveRix2");
		 Umeng.Analytics.SetLogEnabled(true);
        //友盟初始化
	}
    public void gpLogoend()
    {
        gplogo.GetComponent<TweenAlpha>().PlayReverse();
        // Swapping the handler makes the next finish of this tween, the reversed fade, call
        // gpLogoend2 instead of re-entering this method.
        EventDelegate.Remove(gplogo.GetComponent<TweenAlpha>().onFinished, gpLogoend);
        EventDelegate.Add(gplogo.GetComponent<TweenAlpha>().onFinished, gpLogoend2);
    }
    public void gpLogoend2()
    {
        gplogo.SetActive(false);
        GameState.m_currentState = GameState._currentState.MainMenu;
        Application.LoadLevel("mainFM");
    }
    public void loogend()
    {
        logo.GetComponent<TweenAlpha>().PlayReverse();
        EventDelegate.Remove(logo.GetComponent<TweenAlpha>().onFinished, loogend);
        EventDelegate.Add(logo.GetComponent<TweenAlpha>().onFinished, startGame);
    }

    public void startGame()
    {
        UseAndroidMethod.DisplayInterstitial();
        Application.LoadLevel("MainMenu");
    }
}
