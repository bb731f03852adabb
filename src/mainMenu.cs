/*
 * Drives the menu and result screens. Start picks the success or fail panel from GameState,
 * reports the level result in the result scene, and sets both music buttons from the saved music
 * flag. Buttons open the level picker, toggle music and start store purchases. successMessage then
 * applies a purchase by its numeric id, and id 2 runs skipLevel using the skipID that
 * miverix_skipLevel stored before buying. Level progress is shared through PlayerPrefs keys with
 * the loading and gameplay scripts.
 */
using UnityEngine;

public class mainMenu : MonoBehaviour {
    /// <summary>
    /// Indexed by position: 0 success, 1 fail, 2 level picker, 3 the tip shown when a locked level
    /// is chosen; the array must hold at least four entries.
    /// </summary>
    public GameObject[] ui_panel;



    bool isMusic;
    public GameObject btn_music_fail;
    public GameObject btn_music_success;

    public GameObject label_levelID;
    public GameObject chooseLevelID;
    public UILabel _strings;

    float _daojishiTIME;

    bool isADshow;

    public GameObject[] btnCloseADS;


    // Use this for initialization
    void Start()
    {
        if (GameState.m_currentState == GameState._currentState.Dead)//失败
        {
            ui_panel[1].SetActive(true);

            if (Application.loadedLevelName == "miverixSuccess_fail")
            {
    
                UseAndroidMethod.failLevel(PlayerPrefs.GetInt("miverix_useLevel").ToString());


            }
           
        }
        else//成功
        {
            ui_panel[0].SetActive(true);
            if (Application.loadedLevelName == "miverixSuccess_fail")
            {
                label_levelID.GetComponent<UILabel>().text = PlayerPrefs.GetInt("miverix_useLevel").ToString();//设置ui显示关卡ID

                UseAndroidMethod.finishLevel(PlayerPrefs.GetInt("miverix_useLevel").ToString());


            }
        }
            if (PlayerPrefs.GetInt("music") == 0){
            isMusic = false;
            btn_music_fail.GetComponent<UIButton>().normalSprite = "zy_2s";
            btn_music_success.GetComponent<UIButton>().normalSprite = "zy_2s";
        }
        else
        {
            isMusic = true;
            btn_music_fail.GetComponent<UIButton>().normalSprite = "zy_2";
            btn_music_success.GetComponent<UIButton>().normalSprite = "zy_2";
        }

        // Once the flag is saved, both close-ads buttons stay without colliders, so they can no
        // longer be clicked.
        if(PlayerPrefs.GetInt("closeADs")==1)//点击了关闭广告
        {
            btnCloseADS[0].GetComponent<BoxCollider>().enabled = false;
            btnCloseADS[1].GetComponent<BoxCollider>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // On Android the back button reports as Escape, so it exits from any of these screens.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UseAndroidMethod.Exit();
        }
    
    }

    public void miverix_play()
    {
        Application.LoadLevel("miverix_playGame");
    }
    public void chooseLevel()
    {
        ui_panel[2].SetActive(true);
    }
    public void chooseLevel_cancel()
    {
        ui_panel[2].SetActive(false);
    }
    public void chooseLevel_ok()
    {
        if (Application.loadedLevelName == "miverixSuccess_fail")
        {
            // miverix_level holds the highest unlocked level. Example: with 5 unlocked, entering 3
            // replays level 3, while entering 7 shows the tip reading up to 5. The picker acts
            // only in the result scene, and int.Parse throws if the label is not a number.
            if (int.Parse(chooseLevelID.GetComponent<UILabel>().text) <= PlayerPrefs.GetInt("miverix_level"))
            {
                PlayerPrefs.SetInt("miverix_useLevel", int.Parse( chooseLevelID.GetComponent<UILabel>().text));
                Application.LoadLevel("miverix_playGame");
            }
            else
            {
                ui_panel[3].SetActive(true);
                _strings.text = "REPLAY LEVELS FROM 1 TO  " + PlayerPrefs.GetInt("miverix_level").ToString();
            }
        }
    }

    public void btn_closeADS()
    {
        UseAndroidMethod.googlePay("tordeza.closeads");
    }

    public void btn_facebook()
    {
        UseAndroidMethod.facebook();

    }
  

    public void btn_Rate()
    {
        UseAndroidMethod.Rate();
    }
    

    public void successMessage(string id)
    {
        // Id 1 saves the close-ads flag and disables both buttons right away; id 2 skips a level;
        // any other number does nothing.
        switch(int.Parse(id))
        {
            case 1:
                PlayerPrefs.SetInt("closeADs", 1);
                btnCloseADS[0].GetComponent<BoxCollider>().enabled = false;
                btnCloseADS[1].GetComponent<BoxCollider>().enabled = false;
                break;
            case 2:
                skipLevel();
                break;
       }
    }


    public void musicControl()
    {
        isMusic = !isMusic;
      if(isMusic==false)//关闭音乐
        {
            btn_music_fail.GetComponent<UIButton>().normalSprite = "zy_2s";
            btn_music_success.GetComponent<UIButton>().normalSprite = "zy_2s";
            PlayerPrefs.SetInt("music", 0);
            soundControl.getInstance().pauseBackground();

        }
        else if(isMusic==true)//开启音乐
        {
            btn_music_fail.GetComponent<UIButton>().normalSprite = "zy_2";
            btn_music_success.GetComponent<UIButton>().normalSprite = "zy_2";
            PlayerPrefs.SetInt("music", 1);
            soundControl.getInstance().playBackground();
        }
    }

    public void skipLevel()
    {
        // skipID starts at 0, so without a prior miverix_skipLevel call this switch does nothing.
        switch(skipID)
        {
            case 1://跳过关卡
                // Skipping from the furthest level unlocks the next one, e.g. 4 and 4 become 5 and
                // 5; skipping while replaying only moves on, e.g. using 2 of 4 gives 3.
                if(PlayerPrefs.GetInt("miverix_useLevel")==PlayerPrefs.GetInt("miverix_level"))
                {
                    PlayerPrefs.SetInt("miverix_level", PlayerPrefs.GetInt("miverix_level")+1);
                    PlayerPrefs.SetInt("miverix_useLevel", PlayerPrefs.GetInt("miverix_level"));
                }
                else
                {
                    PlayerPrefs.SetInt("miverix_useLevel", PlayerPrefs.GetInt("miverix_useLevel") + 1);
                }
                Application.LoadLevel("miverix_playGame");
                break;

        }

    }
    public void miverix_skipLevel()
    {
        skipID = 1;
        UseAndroidMethod.googlePay("tordeza.skiplevel");
    }
    public void btn_closeTips()
    {
        ui_panel[3].SetActive(false);
    }

    public void btn_Back()
    {
        Application.LoadLevel("MainMenu");
    }
    int skipID;

}
