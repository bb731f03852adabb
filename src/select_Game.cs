/*
 * Menu for choosing a level group. Start shows the unlocked second and third entries from the
 * "two" and "three" flags and a progress label such as 12/500. The first button stores chooseLevel
 * 1 and loads the play scene, successMessage unlocks entry 2 or 3, and animationEND shows the
 * background matching chooseLevel.
 */
using UnityEngine;
public class select_Game : MonoBehaviour {
	public GameObject[] _position;
	public GameObject[] _barkground;
	public GameObject[] _levelID;
	private int gotoCount=0;
	void Start () {
		if(PlayerPrefs.GetInt("two")==1){
			_position[1].GetComponent<UIButton>().normalSprite="dgq_2";
			_levelID[1].SetActive(true);
		}
		if(PlayerPrefs.GetInt("three")==1){
			_position[2].GetComponent<UIButton>().normalSprite="dgq_3";
			_levelID[2].SetActive(true);
		}
		_levelID[0].GetComponent<UILabel>().text=PlayerPrefs.GetInt("miverix_level")+"/"+miverix_playgame.miverix_maxLevel;
	}
	public void click_btn_miverix(){
		gotoCount=1;
		positionMove();
		PlayerPrefs.SetInt("chooseLevel",gotoCount);
	}
	public void successMessage(string id){
		// Only ids 3 and 4 unlock an entry; other numbers are ignored and non-numeric text makes
		// int.Parse throw.
		switch(int.Parse(id)){
		case 3://第二个
			_position[1].GetComponent<UIButton>().normalSprite="dgq_2";
			PlayerPrefs.SetInt("two",1);
			gotoCount=2;
			PlayerPrefs.SetInt("chooseLevel",gotoCount);
			animationEND();
			break;
		case 4://第三个
			_position[2].GetComponent<UIButton>().normalSprite="dgq_3";
			PlayerPrefs.SetInt("three",1);
			gotoCount=3;
			PlayerPrefs.SetInt("chooseLevel",gotoCount);
			animationEND();
			break;
		}
	}
	public void positionMove(){
		callback();
	}
	public void callback(){
		// Only group 1 loads a scene here.
		switch(gotoCount){
		case 1://first
			Application.LoadLevel("miverix_playGame");
			break;
		}
	}
	public void animationEND(){
		switch(PlayerPrefs.GetInt("chooseLevel")){
		case 1://first
			_barkground[0].SetActive(true);
			_barkground[1].SetActive(false);
			_barkground[2].SetActive(false);
			break;
		case 2://second
			_barkground[0].SetActive(false);
			_barkground[1].SetActive(true);
			_barkground[2].SetActive(false);
			break;
		case 3://three
			_barkground[0].SetActive(false);
			_barkground[1].SetActive(false);
			_barkground[2].SetActive(true);
			break;
		}
	}
	public void btn_back(){
		Application.LoadLevel("mainFM");
	}
	void Update(){
		// Escape is also what the Android back key reports.
		if(Input.GetKeyDown(KeyCode.Escape)){
			UseAndroidMethod.Exit();
		}
	}
}
