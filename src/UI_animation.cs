/*
 * Runs the menu scene shown at launch and after each level, keeping progress in PlayerPrefs. Start
 * restores the music, life and ad state, then uses the static GameState to show one of the first
 * three mainStatue panels and to report a win or failure. The public handlers, bound to UI
 * buttons, toggle music, slide the level picker, start a level, or pass purchases, rating and ads
 * to UseAndroidMethod. Lives are stored under "miverixLife" and capped at 30.
 */
using UnityEngine;

public class UI_animation : MonoBehaviour {
	public GameObject _camera;
	public UIAtlas _UI;
	bool isStart = false;
	float _time = 0;
	/*bg music*/
	bool isMusic = false;
	public GameObject btn_music;
	public GameObject btnCloseADS;
	public GameObject[] mainStatue;
	/*life*/
	public UILabel label_Life;
	public UILabel label_levelID;
	public GameObject selectSence;
	public GameObject _select;
	public UILabel chooseLevelID;
	public UILabel _strings;
	// Use this for initialization
	void Start () {
	
		/*Music control*/
		if (PlayerPrefs.GetInt ("music") == 0) {

			isMusic = false;
			btn_music.GetComponent<UIButton>().normalSprite = "zy_2s";
		} else {
			
			isMusic = true;
			btn_music.GetComponent<UIButton>().normalSprite = "zy_2";
		}

		/*Life Count*/
		if (PlayerPrefs.GetInt ("isCleanLIfe") == 0) {
			label_Life.text = "Life: "+PlayerPrefs.GetInt("miverixLife").ToString();
		} else {
			label_Life.gameObject.SetActive(false);
		}
	

		if (PlayerPrefs.GetInt ("closeADs") == 1) {
			btnCloseADS.GetComponent<BoxCollider>().enabled = false;
		}

		/*Init menu*/
		if (GameState.m_currentState == GameState._currentState.Start) {
			mainStatue[0].SetActive(true);
			mainStatue[1].SetActive(false);
			mainStatue[2].SetActive(false);
			
		} else if (GameState.m_currentState == GameState._currentState.Win) {
			soundControl.getInstance()._adCount++;

			mainStatue[0].SetActive(false);
			mainStatue[1].SetActive(true);
			mainStatue[2].SetActive(false);
			label_levelID.text = PlayerPrefs.GetInt("miverix_useLevel").ToString();

			UseAndroidMethod.finishLevel(PlayerPrefs.GetInt("miverix_useLevel").ToString());
			

			// Wins and deaths add to one shared counter in soundControl; once it reaches 3 it is
			// reset and an interstitial is requested.
			if(soundControl.getInstance()._adCount>=3){
				soundControl.getInstance()._adCount=0;
				print ("showad");
				UseAndroidMethod.DisplayInterstitial();
			}
		}else if (GameState.m_currentState == GameState._currentState.Dead) {
			// Arriving here after a death costs one life.
			setLife(-1);
			soundControl.getInstance()._adCount++;

			mainStatue[0].SetActive(false);
			mainStatue[1].SetActive(false);
			mainStatue[2].SetActive(true);
			
			UseAndroidMethod.failLevel(PlayerPrefs.GetInt("miverix_useLevel").ToString());


			if(soundControl.getInstance()._adCount>=3){
				soundControl.getInstance()._adCount=0;
				print ("showad");
				UseAndroidMethod.DisplayInterstitial();
			}

		}
		
		if (PlayerPrefs.GetInt ("isNoADs") == 0) {
			btnCloseADS.SetActive(true);
		} else {
			btnCloseADS.SetActive(false);
		}
		
		// Panel 5 is the offline notice, so mainStatue needs at least six entries.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			mainStatue[5].SetActive(true);
		}
		// Requested on every entry. After a shown interstitial, isAdShow is false, so this call
		// does nothing unless that flag has been set again.
		UseAndroidMethod.DisplayInterstitial ();
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			UseAndroidMethod.Exit ();
		}
	}

	public void musicControl(){
		isMusic = !isMusic;
		if (isMusic == false) {
			btn_music.GetComponent<UIButton>().normalSprite = "zy_2s";
			PlayerPrefs.SetInt ("music", 0);
			soundControl.getInstance().pauseBackground();
		} else if (isMusic == true) {
			btn_music.GetComponent<UIButton>().normalSprite = "zy_2";
			PlayerPrefs.SetInt ("music", 1);
			soundControl.getInstance().playBackground();		
		}
	}

	public void btn_SelectLevel(){
		selectSence.GetComponent<TweenPosition> ().PlayForward ();
	}
	
	public void close_SelectLevel(){
	
		selectSence.GetComponent<TweenPosition> ().PlayReverse ();

	}

	public void btn_SelectLevelOK(){
	
		if (PlayerPrefs.GetInt ("miverixLife") > 0) {
			// int.Parse throws on non-numeric text. Only levels up to "miverix_level" may start:
			// choosing 7 with 5 stored opens tip panel 3 showing 5.
			if (int.Parse(chooseLevelID.text) <= PlayerPrefs.GetInt ("miverix_level")) {
				PlayerPrefs.SetInt ("miverix_useLevel",int.Parse (chooseLevelID.text));
				Application.LoadLevel ("miverix_playGame");
			} else {
				mainStatue [3].SetActive (true);
				_strings.text = PlayerPrefs.GetInt ("miverix_level").ToString ();
			}
		} else {
			// Panel 4 is the out-of-lives panel, shared with btn_play.
			mainStatue [4].SetActive (true);
		}
	}

	public void btn_CloseTips(){
		chooseLevelID.text = "1";
		mainStatue[3].SetActive(false);
	}

	public void btn_Rate(){
		UseAndroidMethod.Rate ();
	}

	public void btn_closeADS(){
		UseAndroidMethod.googlePay ("noad");

	}
	public void btn_SkipLevel(){
		UseAndroidMethod.googlePay("dockingspace.closeads");
	}

	public void btn_facebook(){
		UseAndroidMethod.facebook ();
	}

	public void btn_play(){
		if (PlayerPrefs.GetInt ("miverixLife") > 0) {
			Application.LoadLevel ("miverix_playGame");
		} else {
			mainStatue [4].SetActive (true);
		}
	}

	public void btn_showVideoAD(){
		UseAndroidMethod.showVideoAD ();
	}

	public void startGame(){
		Application.LoadLevel ("MainMenu");
	}

	/// <summary>
	/// Adds life_count and caps the total at 30, clearing "lifeOver": for example, 25 + 10 stores
	/// 30. In unlimited mode lives are simply reset to 30, and the hidden label is left alone.
	/// </summary>
	public void setLife(int life_count){
		if (PlayerPrefs.GetInt ("isCleanLIfe") == 0) {
			if (PlayerPrefs.GetInt ("miverixLife") > 0) {

				// With exactly one life left and no stamp yet, the hour and day of year are saved
				// before the change, so losing the last life records when lives ran out.
				if (PlayerPrefs.GetInt ("miverixLife") == 1) {
					if (PlayerPrefs.GetInt ("lifeOver") == 0) {
						PlayerPrefs.SetInt ("overHour", System.DateTime.Now.Hour);
						PlayerPrefs.SetInt ("overDay", System.DateTime.Now.DayOfYear);
						PlayerPrefs.SetInt ("lifeOver", 1);
					}
				}
				if (PlayerPrefs.GetInt ("miverixLife") + life_count >= 30) {
					PlayerPrefs.SetInt ("miverixLife", 30);
					PlayerPrefs.SetInt ("lifeOver", 0);
				} else {
					PlayerPrefs.SetInt ("miverixLife", PlayerPrefs.GetInt ("miverixLife") + life_count);
				}
			} else {
				if (PlayerPrefs.GetInt ("miverixLife") + life_count >= 30) {
					PlayerPrefs.SetInt ("miverixLife", 30);
					PlayerPrefs.SetInt ("lifeOver", 0);
				} else {
					PlayerPrefs.SetInt ("miverixLife", PlayerPrefs.GetInt ("miverixLife") + life_count);
				}
			}
			label_Life.text = "Life: "+PlayerPrefs.GetInt ("miverixLife").ToString ();
		} else {
			PlayerPrefs.SetInt("miverixLife",30);
		}
	}

	/*VideoAD*/
	public void btn_closeShowVideoAD(){
		mainStatue [4].SetActive (false);
	}

	public void successMessage(string id){
		// int.Parse throws on a non-numeric id. "1" grants ten lives; "2" removes ads and the
		// banner and also makes lives unlimited; other ids are ignored.
		switch (int.Parse (id)) {
		case 1:
			setLife(10);
			break;
		case 2:
			PlayerPrefs.SetInt ("isNoADs", 1);
			btnCloseADS.SetActive(false);
			cleanLIfe();
			UseAndroidMethod.destroyBanner();
			break;
		default:
			break;
		}
	}

	/*networkUsenot*/
	public void closeNetworkAndQuitGame(){
		
		Application.Quit ();
	}

	/// <summary>
	/// Start and setLife check "isCleanLIfe" and stop counting lives once it is 1.
	/// </summary>
	public void cleanLIfe(){
		label_Life.gameObject.SetActive (false);
		PlayerPrefs.SetInt ("isCleanLIfe", 1);
		PlayerPrefs.SetInt("miverixLife",30);
	}
}
