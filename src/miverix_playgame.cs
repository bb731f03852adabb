/*
 * Runs one level of the ball-shooting game. Awake reads the level number from PlayerPrefs and
 * loads its settings from a level XML asset. Start then builds a column of numbered outer balls
 * above the centre and a ring of inner balls. Update turns a press into firing the ball at emitID,
 * slides the waiting balls down, and counts needTime down into Ltime, ending the level as Dead at
 * 0. miverix_smallBall calls discoverSuccess when a fired ball lands; once the last one has landed
 * the state becomes Win and gotoMenu advances the saved level, with GameState.m_currentState
 * gating every step.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;
public class miverix_playgame : MonoBehaviour {
	public int inballsNum=12;//内圈小球的数量
	public int outballsNum=4;//外圈小球的数量
	public float inballDistance=2.2f;//内圈小球的半径
	/// <summary>
	/// Gap between waiting outer balls: Start places ball i at y = 3 + (i-1)*ballsDistance, so four
	/// balls sit at 3, 4, 5 and 6, and each slide in miverix_smallBall moves them down one unit.
	/// </summary>
	private float ballsDistance=1;//发射小球的距离
	public bool isTouchMove=true;//true是可以发射，false是不可以
	public GameObject parentBall;//父物体，当内圈小球碰撞到外圈小球时，内圈小球为外圈小球的子物体
	public GameObject outballprefabs;//外圈小球
	public GameObject inballprefabs;//内圈小球
	private int _currentLevel;//获取当前关卡
	public GameObject[] outsmallballs;//存储外圈小球
	public GameObject[] insmallballs;//存储内圈小球
	/// <summary>
	/// 1-based cursors into time1 and angleSpeed: the XML reader accepts time1, time2, … only in
	/// that order, writing slot N-1 and advancing, and ignores numbers past changCount.
	/// </summary>
	public int forTimeID=1;//循环time1次数的id
	private int forAngleID=1;//循环angleSpeed次数的id
	public const int miverix_maxLevel = 500;//总关卡
	public static miverix_playgame _playgame;//单例
	public GameObject[] reverseDIRBalls;//反向小球
	public float daojishitime;//倒计时间
	public float ballsEmitSpeed;//发射小球的速度
	public int reverseDIRBallsCount;//小球反向计数
	public bool isSuccess;//小球成功指示
	public int modeType=1;//模式类型，比如原始模式（1），可延迟发射（2），选择型（3）
	public UILabel Llevel;//关卡的数字
	public Sprite[] images;//图片
	public GameObject ui_Tips;//进行暂停后的tips界面
	public GameObject _camera;//摄像头
	private bool isPause;//暂停
	public int changCount;//存储获取多少次角速度
	public float[] time1;//存储获取角速度的总时间
	public float[] angleSpeed;//存储角速度
	public int modetype3ID;//此时内圈小球的ID
	public bool Ismodetype;//是否是选择型模式
	public float flashingTime;
	public float scaleTime;
	public float touchTime;
	public float delayTime;
	/// <summary>
	/// Seconds left, loaded from needTime in the XML; Update lowers it by one per whole second and
	/// shows it in Ltime.
	/// </summary>
	[HideInInspector]
	public float needTime;
	public float m_needTime;
	[HideInInspector]
	public bool IsReverseDIR;
	[HideInInspector]
	public bool IsScale;
	[HideInInspector]
	public bool Isflashing;
	[HideInInspector]
	public bool Isdelay;
	[HideInInspector]
	public bool IsdelayReplace;
	/// <summary>
	/// Toggles between 0 and 1 when both Isdelay and IsdelayReplace are set, so presses alternate
	/// between delayed and immediate firing.
	/// </summary>
	private int delayReplaceNum;
	/// <summary>
	/// Index of the next outer ball to fire; only delayEmit advances it, so during a delay it still
	/// points at the pending ball.
	/// </summary>
	public int emitID;
	public bool isadmob;
	public UILabel Ltime;
	/// <summary>
	/// Set once the countdown hits zero so a ball landing afterwards cannot turn the level into a
	/// win.
	/// </summary>
	private bool _isTimeOver=false;
	void Awake(){
		Application.targetFrameRate=200;
		// The level to play is read from "miverix_useLevel"; gotoMenu advances it after a win.
		_currentLevel=PlayerPrefs.GetInt("miverix_useLevel");
		if(_currentLevel>=1){
			UseAndroidMethod.threelevel();
		}
		UseAndroidMethod.startLevel(_currentLevel.ToString());
		// Runs in Awake so modeType, the ball counts and scaleTime are set before Start sizes the
		// arrays and before any ball's Start copies scaleTime.
		Load_Data_From_miverixXML(_currentLevel);
	}
	void Start () {
		// Set before any ball is instantiated below, so each ball's Start finds this instance
		// through getInstance.
		_playgame=this;
		Llevel.text=_currentLevel.ToString();
		outsmallballs=new GameObject[outballsNum];
		insmallballs=new GameObject[inballsNum];
		for(int i=1;i<=outballsNum;i++){
			outsmallballs[i-1]=Instantiate(outballprefabs,new Vector3(0,3+(i-1)*ballsDistance,0),Quaternion.Euler(0,0,0));
			outsmallballs[i-1].GetComponent<miverix_smallBall>().outBalls=true;
			// Labels count down from the centre outward: with four balls the nearest (i=1, y=3)
			// shows 4 and the farthest shows 1.
			outsmallballs[i-1].GetComponentInChildren<TextMesh>().text=(outballsNum+1-i).ToString();
			// Integer Random.Range returns 20 to 94, so after dividing by 255 each channel lies
			// between about 0.08 and 0.37, giving dark colours.
			float r=Random.Range(20,95);
			float g=Random.Range(20,95);
			float b=Random.Range(20,95);
			outsmallballs[i-1].transform.Find("blackCircle").GetComponent<SpriteRenderer>().color=new Color((r/255),(g/255),(b/255));
		}
		if(inballsNum!=0){
			// Angular step of the ring, e.g. 12 balls gives 30 degrees; the check above keeps this
			// from dividing by zero.
			float degree=360f/inballsNum;
			for(int i=1;i<=inballsNum;i++){
				GameObject ball;
				if(i==1){
					ball=Instantiate(inballprefabs,new Vector3(0,inballDistance,0),Quaternion.Euler(0,0,0));
					ball.GetComponent<miverix_smallBall>().outBalls=false;
					ball.transform.parent=parentBall.transform;
					GLline.getInstance().smallSphere.Add(ball);
				}else{
					// Rotates the point (0, inballDistance) clockwise by degree*(i-1); the ball is
					// also turned by the same angle so it faces the centre.
					ball=Instantiate(inballprefabs,new Vector3(-inballDistance*Mathf.Sin(-Mathf.Deg2Rad*degree*(i-1)),inballDistance*Mathf.Cos(-Mathf.Deg2Rad*degree*(i-1)),0),Quaternion.Euler(0,0,-degree*(i-1)));
					ball.GetComponent<miverix_smallBall>().outBalls=false;
					ball.transform.parent=parentBall.transform;
					GLline.getInstance().smallSphere.Add(ball);
				}
				ball.GetComponentInChildren<SpriteRenderer>().sprite=images[6];
			}
		}
		// Input and the countdown in Update only run once the state is PlayGame, which happens
		// after setup.
		GameState.m_currentState=GameState._currentState.PlayGame;
	}
	void Update () {
		daojishitime+=Time.deltaTime;
		//模式3，发射当前modetype3ID对应的小球
		if(modeType==3&&Ismodetype==false&&GameState.m_currentState==GameState._currentState.PlayGame){
			// Mode 3 keeps the ball at modetype3ID moving every frame; miverix_smallBall raises
			// modetype3ID when that ball lands, and the bound stops this after the last ball.
			if(modetype3ID<outballsNum){
				outsmallballs[modetype3ID].GetComponent<miverix_smallBall>().openCollider();
				outsmallballs[modetype3ID].GetComponent<miverix_smallBall>().isTranslate=true;
			}
		}
		//进行游戏
		if(GameState.m_currentState==GameState._currentState.PlayGame){
			//android模式：单次触发
			if(Application.platform==RuntimePlatform.Android){
				if(Input.touchCount>0){
					if(isPause==false){
						// isTouchMove is cleared after a shot and set again by miverix_smallBall
						// when a waiting ball finishes its one-step slide, so presses during the
						// slide are ignored.
						if(Input.GetTouch(0).phase==TouchPhase.Began&&emitID<outballsNum&&isTouchMove){
							outsmallballs[emitID].GetComponent<miverix_smallBall>().openCollider();
							if(modeType==1){
								for(int i=emitID+1;i<outsmallballs.Length;i++){
									outsmallballs[i].GetComponent<miverix_smallBall>().m_isTranslate=true;
								}
								// With Isdelay the fired ball starts after delayTime through
								// Invoke; with IsdelayReplace as well, the first press is delayed,
								// the next is immediate, and so on.
								if(Isdelay){
									if(IsdelayReplace){
										if(delayReplaceNum==0){
											Invoke("delayEmit",delayTime);
											delayReplaceNum=1;
										}else{
											delayEmit();
											delayReplaceNum=0;
										}
									}else{
										Invoke("delayEmit",delayTime);
									}
								}else{
									delayEmit();
								}
								for(int i=emitID+1;i<outsmallballs.Length;i++){
									outsmallballs[i].GetComponent<miverix_smallBall>().m_isTranslate=true;
								}
							}
							if(modeType==2){
								for(int i=emitID+1;i<outsmallballs.Length;i++){
									outsmallballs[i].GetComponent<miverix_smallBall>().m_isTranslate=true;
								}
								if(Isdelay){
									if(IsdelayReplace){
										if(delayReplaceNum==0){
											Invoke("delayEmit",delayTime);
											delayReplaceNum=1;
										}else{
											delayEmit();
											delayReplaceNum=0;
										}
									}else{
										Invoke("delayEmit",delayTime);
									}
								}else{
									delayEmit();
								}
								miverix_bigBallControl.getInstance().mode2=true;
								for(int i=emitID+1;i<outsmallballs.Length;i++){
									outsmallballs[i].GetComponent<miverix_smallBall>().m_isTranslate=true;
								}
							}
							// Mode 3 does not fire here: the press only sets mode3 and clears
							// _first on miverix_bigBallControl, while the ball itself is moved by
							// the block at the top of Update.
							if(modeType==3){
								miverix_bigBallControl.getInstance().mode3=true;
								miverix_bigBallControl.getInstance()._first=false;
							}
							isTouchMove=false;
						}
						if(Input.GetTouch(0).phase==TouchPhase.Ended){
							if(modeType==3){
								miverix_bigBallControl.getInstance().mode3=false;
								miverix_bigBallControl.getInstance()._time=0;
							}
						}
					}
				}
			}else{//其他平台：出于需求考量，PC端为时间较长的触发	
				if(Input.GetMouseButtonDown(0)&&emitID<outballsNum&&isTouchMove&&!isPause){
					isTouchMove=false;
					outsmallballs[emitID].GetComponent<miverix_smallBall>().openCollider();
					if(modeType==1){
						for(int i=emitID+1;i<outsmallballs.Length;i++){
							outsmallballs[i].GetComponent<miverix_smallBall>().m_isTranslate=true;
						}
						if(Isdelay){
							if(IsdelayReplace){
								if(delayReplaceNum==0){
									Invoke("delayEmit",delayTime);
									delayReplaceNum=1;
								}else{
									delayEmit();
									delayReplaceNum=0;
								}
							}else{
								Invoke("delayEmit",delayTime);
							}
						}else{
							delayEmit();
						}
					}
					if(modeType==2){
						for(int i=emitID+1;i<outsmallballs.Length;i++){
							outsmallballs[i].GetComponent<miverix_smallBall>().m_isTranslate=true;
						}
						if(Isdelay){
							if(IsdelayReplace){
								if(delayReplaceNum==0){
									Invoke("delayEmit",delayTime);
									delayReplaceNum=1;
								}else{
									delayEmit();
									delayReplaceNum=0;
								}
							}else{
								Invoke("delayEmit",delayTime);
							}
						}else{
							delayEmit();
						}
						miverix_bigBallControl.getInstance().mode2=true;
					}
					if(modeType==3){
						miverix_bigBallControl.getInstance().mode3=true;
						miverix_bigBallControl.getInstance()._first=false;
					}
				}
				else if(Input.GetMouseButtonUp(0)){
					if(modeType==3){
						miverix_bigBallControl.getInstance().mode3=false;
						miverix_bigBallControl.getInstance()._time=0;
					}
				}
			}
		}
		if(GameState.m_currentState==GameState._currentState.PlayGame){
			// Whole-second countdown that drops the leftover fraction, e.g. needTime 30 shows 29
			// after the first full second and 0 after about thirty.
			if(needTime>0){
				m_needTime+=Time.deltaTime;
				if(m_needTime>=1){
					needTime--;
					m_needTime=0;
				}
				Ltime.text=needTime.ToString();
				Ltime.gameObject.SetActive(true);
			}
			if(GameState.m_currentState!=GameState._currentState.Win){
				// Reads the displayed number back, so the level ends as Dead in the frame the
				// label shows 0.
				if(int.Parse(Ltime.text)==0){
					GameState.m_currentState=GameState._currentState.Dead;
					_isTimeOver=true;
					// isadmob is shared with the collision path in miverix_smallBall, so the lose
					// sound plays at most once per level.
					if(isadmob==false){
						soundControl.getInstance().playLose();
						isadmob=true;
					}
					adshow();
					// Short delay before deadAnimation, in the same way as the collision path in
					// miverix_smallBall.
					Invoke("timeOverDead",0.1f);
				}
			}
		}
	}
	/// <summary>
	/// Called by name through Invoke, as are gotoMenu and delayEmit, so renaming any of them breaks
	/// the call without a compile error.
	/// </summary>
	void timeOverDead(){
		miverix_bigBallControl.getInstance().deadAnimation();
	}
	/// <summary>
	/// A win needs the last outer ball (index outballsNum-1) to have landed, no timeout, and the
	/// state still PlayGame, so a collision that already set Dead blocks it.
	/// </summary>
	public void discoverSuccess(){
		if(_isTimeOver==false){
			if(outsmallballs[outballsNum-1].GetComponent<miverix_smallBall>().isSuccess){
				if(GameState.m_currentState==GameState._currentState.PlayGame){
					GameState.m_currentState=GameState._currentState.Win;
					adshow();
					soundControl.getInstance().playSuccess();
					miverix_bigBallControl._bigBall.successImage();
					Invoke("gotoMenu",1);
				}
			}
		}
	}
	void gotoMenu(){
		if(GameState.m_currentState==GameState._currentState.Win){
			// miverix_level is the furthest level reached and miverix_useLevel the next one to
			// play: winning level 5 when miverix_level is 5 raises both to 6, while replaying
			// level 3 only sets the next play to 4.
			if(PlayerPrefs.GetInt("miverix_level")<miverix_maxLevel){
				if(_currentLevel==PlayerPrefs.GetInt("miverix_level")){
					PlayerPrefs.SetInt("miverix_level",PlayerPrefs.GetInt("miverix_level")+1);
					PlayerPrefs.SetInt("miverix_useLevel",PlayerPrefs.GetInt("miverix_useLevel")+1);
				}else{
					PlayerPrefs.SetInt("miverix_useLevel",PlayerPrefs.GetInt("miverix_useLevel")+1);
				}
			}else{
				// At the top level, winning level 500 records that all levels are passed and wraps
				// the next play back to 1.
				if(PlayerPrefs.GetInt("miverix_useLevel")==miverix_maxLevel){
					PlayerPrefs.SetInt("miverix_PassingAllLevel",1);
					PlayerPrefs.SetInt("miverix_useLevel",1);
				}else{
					PlayerPrefs.SetInt("miverix_useLevel",PlayerPrefs.GetInt("miverix_useLevel")+1);
				}
			}
			if(isadmob==false){
				isadmob=true;
			}
			Application.LoadLevel("mainFM");
		}
	}
	void delayEmit(){
		outsmallballs[emitID].GetComponent<miverix_smallBall>().isTranslate=true;
		emitID++;
	}
	public void btn_closeTips(){
		isPause=false;
		ui_Tips.SetActive(false);
	}
	/// <summary>
	/// Only increments the overCount PlayerPrefs counter; it is called on a win, a timeout and a
	/// collision.
	/// </summary>
	public void adshow(){
		PlayerPrefs.SetInt("overCount",PlayerPrefs.GetInt("overCount")+1);
	}
	public static miverix_playgame getInstance(){
		return _playgame;
	}
	public void Load_Data_From_miverixXML (int currentLevel) {
		// Expects a TextAsset at Resources/miverix_Xml/level<N>; if it is missing, xmlText is null and
		// parsing throws.
		TextAsset xmlText=Resources.Load("miverix_Xml/level"+currentLevel) as TextAsset;
		ProcessGameDataFromXML (xmlText);
	}
	/// <summary>
	/// Reads the children of the root plist: a mode element's id sets modeType before its own
	/// children are scanned by name. Order matters: ChangeCount must precede time&lt;N&gt; and
	/// angleSpeed&lt;N&gt; because it allocates their arrays, readyBall must precede IsReverseDIR,
	/// which sizes reverseDIRBalls, and each Is… switch must precede the values it guards.
	/// </summary>
	public void ProcessGameDataFromXML (TextAsset xmlString) {
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml (xmlString.text); 
		XmlNodeList nodes = xmlDoc.SelectSingleNode("plist").ChildNodes;  
		foreach (XmlElement xn1 in nodes)  {  
			if(xn1.Name=="mode"){
				modeType=int.Parse(xn1.GetAttribute("id"));
			}
			foreach (XmlElement xn2 in xn1.ChildNodes) {
				if (xn2.Name == "ChangeCount") {
					changCount = int.Parse (xn2.InnerText);
					time1=new float[changCount];
					angleSpeed=new float[changCount];
				}
				if(xn2.Name=="ballsEmitSpeed"){
					// Invariant culture keeps '.' as the decimal point whatever the device locale.
					ballsEmitSpeed=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
				}
				// Example: ChangeCount 2 followed by time1, angleSpeed1, time2, angleSpeed2 fills
				// slots 0 and 1 of both arrays.
				if(xn2.Name=="time"+forTimeID&&forTimeID<=changCount){
					time1[forTimeID-1]=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
					forTimeID++;
				}
				if (xn2.Name == "angleSpeed"+forAngleID&&forAngleID<=changCount) {
					angleSpeed[forAngleID-1] =float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
					forAngleID++;
				}
				if (xn2.Name == "originBall") {
					inballsNum = int.Parse (xn2.InnerText);
				}		
				if (xn2.Name == "readyBall") {
					outballsNum = int.Parse (xn2.InnerText);
				}
				if(xn2.Name=="needTime"){
					needTime=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
				}
				if(xn2.Name=="IsReverseDIR"){
					if(int.Parse (xn2.InnerText)==1){
						IsReverseDIR=true;
						reverseDIRBalls=new GameObject[outballsNum];
					}else{
						IsReverseDIR=false;
					}
				}
				if(xn2.Name=="IsScale"){
					if(int.Parse (xn2.InnerText)==1){
						IsScale=true;
					}else{
						IsScale=false;
					}
				}
				if(xn2.Name=="Isdelay"){
					if(int.Parse (xn2.InnerText)==1){
						Isdelay=true;
					}else{
						Isdelay=false;
					}
				}
				if(Isdelay){
					if(xn2.Name=="delayTime"){
						delayTime=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
					}
					if(xn2.Name=="delayReplace"){
						if(int.Parse (xn2.InnerText)==1){
							IsdelayReplace=true;
						}else{
							IsdelayReplace=false;
						}
					}
				}
				if(xn2.Name=="scaleTime"&&IsScale){
					scaleTime=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
				}
				if(xn2.Name=="Isflashing"){
					if(int.Parse (xn2.InnerText)==1){
						Isflashing=true;
					}else{
						Isflashing=false;
					}
				}
				if(Isflashing){
					if(xn2.Name=="flashingTime"){
						flashingTime=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
					}
				}
				// Mode 3 stores ranges: angleSpeedmin writes the cursor slot and advances, and
				// angleSpeedmax writes the next slot without advancing, so from a cursor of 1, min
				// goes to [0] and max to [1]; timemin and timemax fill time1 the same way.
				if(modeType==3){
					if (xn2.Name == "angleSpeedmin") {
						angleSpeed[forAngleID-1] =float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
						forAngleID++;
					}
					if (xn2.Name == "angleSpeedmax") {
						angleSpeed[forAngleID-1] =float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
					}
					if(xn2.Name=="timemin"){
						time1[forTimeID-1]=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
						forTimeID++;
					}
					if(xn2.Name=="timemax"){
						time1[forTimeID-1]=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
					}
					if(xn2.Name=="touchTime"){
						touchTime=float.Parse(xn2.InnerText,CultureInfo.InvariantCulture);
					}
				}
			} 
		}
	}
}
