/*
 * Turns the big ball each frame while the game state is PlayGame, in one of three modes read from
 * miverix_playgame at Start. Mode 1 steps through the angleSpeed and time1 segments on a timer,
 * and mode 2 steps only when another script sets mode2. Mode 3 orbits the world origin and eases
 * between two rates once _first is cleared. In every mode it can also blink the labels on the
 * outer small balls. A static instance, set in Start, gives other scripts access to the face
 * sprite animations and the death sequence.
 */
using UnityEngine;

public class miverix_bigBallControl : MonoBehaviour {
    public bool _first=true;
    //大球控制脚本
    public bool mode2;
    public bool mode3;

    public float _time = 0;
    public float levelTime;
    public int count;
    public bool isFlashing;
    public float flashingTime=0;

    public int flashingCount;

    /// <summary>
    /// Static, so it is shared by all instances; it holds the degrees to turn over the current
    /// segment, not a per-second rate.
    /// </summary>
    public static float rotateSpeed=0;

    int modeType;//关卡模式

    int changCount=0;

    float[] angleSpeed;//速度 距离

    float[] m_angleSpeed;
    float[] m_time1;

    public GameObject UIBigBall;

    public GameObject parentImage;

    public static miverix_bigBallControl _bigBall;
	// Use this for initialization
	void Start () {
        _bigBall = this;


       modeType=  miverix_playgame.getInstance().modeType;

        if(modeType==3)
        {
            m_angleSpeed = new float[2];
            m_time1 = new float[2];
            m_angleSpeed[0]= miverix_playgame.getInstance().angleSpeed[0];
            m_angleSpeed[1] = miverix_playgame.getInstance().angleSpeed[1];

            m_time1[0] = miverix_playgame.getInstance().time1[0];
            m_time1[1] = miverix_playgame.getInstance().time1[1];

        }

        changCount = miverix_playgame.getInstance().changCount;
        isFlashing = miverix_playgame.getInstance().Isflashing;



	}
	
	// Update is called once per frame
	void Update () {
        if(GameState.m_currentState==GameState._currentState.PlayGame)
        {
            if (modeType == 1)
            {
                if (miverix_playgame.getInstance().time1[0] > 0)
                {
                    if (levelTime == 0)
                    {
                        getTime();

                    }

                    if (_time >= levelTime)
                    {
                        _time = 0;

                        count++;
                        // count indexes the segment arrays and wraps at changCount, so segments 0
                        // to changCount-1 repeat in order.
                        if (count == changCount)
                        {
                            count = 0;

                        }
                        getTime();
                    }


                    _time += Time.deltaTime;

                    // Dividing the segment's angle by its duration turns the ball evenly through
                    // that angle over the segment: 180 degrees over 2 seconds turns 90 degrees per
                    // second.
                    transform.Rotate(Vector3.forward, rotateSpeed / levelTime * Time.deltaTime);
                }
                else
                {
                    getTime();
                }
            }
            else if (modeType == 2)
            {
               
                // Reading the segment before handling mode2 means a step takes effect from the
                // next frame on.
                getTime();
                if (mode2)//广播接受者
                {
                    count++;
                    if (count == changCount)
                    {
                        count = 0;

                    }
                    mode2 = false;
                }

                transform.Rotate(Vector3.forward, rotateSpeed / levelTime * Time.deltaTime);
            }
            else if(modeType==3)
            {
                if (_first)
                {
                    transform.RotateAround(Vector3.zero, -Vector3.forward, m_angleSpeed[0] / m_time1[0] * Time.deltaTime);//匀速旋转

                }
                else
                {
                    _time += Time.deltaTime;
                    if (!mode3)
                    {
                        // Mathf.Lerp clamps its factor, so the rate eases from the second rate
                        // toward the first over touchTime seconds and then holds. Example: rates
                        // 180 and 45 with touchTime 0.5 give 112.5 degrees per second at 0.25
                        // seconds.
                        transform.RotateAround(Vector3.zero, -Vector3.forward, Mathf.Lerp(m_angleSpeed[1] / m_time1[1], m_angleSpeed[0] / m_time1[0], _time / miverix_playgame.getInstance().touchTime) * Time.deltaTime);
                        

                    }
                    else
                    {

                        transform.RotateAround(Vector3.zero, -Vector3.forward, Mathf.Lerp(m_angleSpeed[0] / m_time1[0], m_angleSpeed[1] / m_time1[1], _time / miverix_playgame.getInstance().touchTime) * Time.deltaTime);

                       
                    }
                }
            }

            if (isFlashing)
            {
                flashingTime += Time.deltaTime;
                if (flashingTime >= miverix_playgame.getInstance().flashingTime)
                {
                    flashingTime = 0;
                    // The phase flips every flashingTime seconds and labels hide while it is 1, so
                    // each blink lasts one interval.
                    if (flashingCount == 0)
                    {
                        flashingCount = 1;
                    }
                    else
                    {
                        flashingCount = 0;
                    }
                    foreach (GameObject ball in miverix_playgame.getInstance().outsmallballs)
                        ball.GetComponentInChildren<localRotation>().closeflashing(flashingCount == 1);
                }
            }
        }
       
      
	}

    public void deadAnimation()
    {
        UIBigBall.GetComponent<UISprite>().spriteName = "laugh";
        this.UIBigBall.GetComponent<TweenPosition>().enabled = true;

        // Invoke finds methods by name, so renaming tweenEND, changeIma or succesIma breaks these
        // delays.
        Invoke("tweenEND", 0.85f);

    }
 public void tweenScaleEnd()
    {
       

    
    }

    void tweenEND()
    {
        GameState.m_currentState = GameState._currentState.Dead;
        Application.LoadLevel("mainFM");
    }

    void getTime()
    {
        levelTime = miverix_playgame.getInstance().time1[count];
        rotateSpeed = miverix_playgame.getInstance().angleSpeed[count];
    }

    public void changeImage()
    {
        parentImage.GetComponent<UISprite>().spriteName = "right";
        Invoke("changeIma", 0.3f);
       
    }
    public void changeIma()
    {
        // If the game ended during the 0.3 second delay, the sprite that ending set is kept.
        if(GameState.m_currentState!=GameState._currentState.Dead &&GameState.m_currentState!=GameState._currentState.Win)
        parentImage.GetComponent<UISprite>().spriteName = "yx_2";
    }
    public void successImage()
    {
        parentImage.GetComponent<UISprite>().spriteName = "yan";
        Invoke("succesIma", 0.15f);
      
    }
    public void succesIma()
    {
        parentImage.GetComponent<UISprite>().spriteName = "right";
        // successImage and succesIma schedule each other, so the two sprites alternate every 0.15
        // seconds with no stop in this class.
        Invoke("successImage", 0.15f);
       

    }
    public static miverix_bigBallControl getInstance()
    {
        return _bigBall;
    }
}
