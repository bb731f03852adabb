/*
 * Moves each ball: outer balls wait in the column, slide down a slot when one ahead fires, and
 * travel to the centre once fired, while inner balls may pulse in size. A fired ball reaching the
 * ring becomes an inner ball and reports to miverix_playgame.discoverSuccess; touching a landed
 * ball sets the shared state to Dead. On Win every ball flies outward and on Dead inner balls
 * drift.
 */
using UnityEngine;

public class miverix_smallBall : MonoBehaviour {
	public bool outBalls;//true是发射小球，false是内圈小球
	public bool isTranslate;//该小球是否发射
	public bool m_isTranslate;//小球是否向后移动
	public bool isSuccess;//小球是否成功
	public float savePosition;//保存该小球的y轴
	private int scaleCount;//小球放大计数
	public float scaleTime;//小球放大的执行时间
	public GameObject target;//父级物体
	private float _delTime;//小球向后移动的时间
	private float inballDistance;//内圈小球的半径
	private bool isFirstIn;//第一次执行，用于设置这个小球是大球父物体的子物体
	private bool isOrthographicSize;//判断是否要给camear进行拉长视野
	private float _Orthographic;//camera视野拉长差值过程
	void Start () {
		savePosition=transform.position.y;
		target =GameObject.FindGameObjectWithTag("bigBall");
		// Each ball keeps its own copy and counts it down as the period of its pulse.
		scaleTime=miverix_playgame.getInstance().scaleTime;
		if(outBalls==false){
			transform.parent=target.transform;
		}
		inballDistance=miverix_playgame.getInstance().inballDistance;
	}
	void Update () {
		// Lerps the camera size toward 4 with t = elapsed*5; after 0.3 s the zoom stops and
		// tweenScaleEnd is called.
		if(isOrthographicSize){
			_Orthographic+=Time.deltaTime;
			miverix_playgame.getInstance()._camera.GetComponent<Camera>().orthographicSize=Mathf.Lerp(miverix_playgame.getInstance()._camera.GetComponent<Camera>().orthographicSize,4f,_Orthographic*5f);
		}
		if(_Orthographic>=0.3f){
			isOrthographicSize=false;
			_Orthographic=0;
			miverix_bigBallControl.getInstance().tweenScaleEnd();
		}
		//游戏成功，小球移出视野，以表敬意
		if(GameState.m_currentState==GameState._currentState.Win){
			// On Win every ball moves 0.9 units per frame away from the origin, and the return
			// skips all other movement.
			transform.Translate(transform.position.normalized*0.9f,Space.World);
			return;
		}
		//游戏失败，小球继续转以表敬意
		if(GameState.m_currentState==GameState._currentState.Dead&&outBalls==false){
			transform.Translate(transform.position.normalized*-0.1f);
			return;
		}
		//如果小球是内圈成功的小球
		if(outBalls==false){
			//使其成为大球的子物体
			if(isFirstIn==false){
				isFirstIn=true;
				transform.parent=target.transform;
			}
			// Every scaleTime seconds the direction flips between growing and shrinking by 0.0025
			// per frame, so the size swing depends on the frame rate.
			if(scaleTime>0){
				//进行放大缩小的倒计时并重置
				scaleTime-=Time.deltaTime;
				if(scaleTime<=0){
					scaleTime=miverix_playgame.getInstance().scaleTime;
					if(scaleCount==0){
						scaleCount=1;
					}else{
						scaleCount=0;
					}
				}
				//根据值进行放大缩小
				switch (scaleCount) {
				case 0:
					transform.localScale+=new Vector3(0.0025f,0.0025f,0);
					break;
				case 1:
					transform.localScale+=new Vector3(-0.0025f,-0.0025f,0);
					break;
				}
			}
		}
		//发射小球移动
		if(isTranslate&&outBalls){
			// Moves by ballsEmitSpeed per frame, not per second; fired balls keep the zero
			// rotation given in miverix_playgame.Start, so down points at the centre.
			transform.Translate(-Vector3.up*miverix_playgame.getInstance().ballsEmitSpeed);
		}
		//当成功进入内圈，进行一系列设置
		if(isTranslate){
			// On reaching the ring radius the ball snaps to its top and becomes an inner ball
			// tagged inBall; it is parented to the big ball on the next frame through the
			// isFirstIn block.
			if(transform.position.y<=inballDistance&&outBalls==true&&isSuccess==false){
				transform.position=new Vector3(0,miverix_playgame.getInstance().inballDistance,0);
				isTranslate=false;
				outBalls=false;
				isSuccess=true;
				soundControl.getInstance().playChaqiu();
				miverix_playgame.getInstance().discoverSuccess();
				miverix_bigBallControl.getInstance().changeImage();
				GLline.getInstance().smallSphere.Add(gameObject);
				tag="inBall";
				// With IsReverseDIR a second ball appears opposite, at the bottom of the ring,
				// stored at index reverseDIRBallsCount.
				if(miverix_playgame.getInstance().IsReverseDIR){
					GameObject reverseBall=Instantiate(miverix_playgame.getInstance().inballprefabs,new Vector3(0,-miverix_playgame.getInstance().inballDistance,0),Quaternion.Euler(0,0,180));//创建一个反向小球
					GLline.getInstance().smallSphere.Add(reverseBall);//延长相连接的线
					miverix_playgame.getInstance().reverseDIRBalls[miverix_playgame.getInstance().reverseDIRBallsCount]=reverseBall;
					miverix_playgame.getInstance().reverseDIRBallsCount++;
					reverseBall.GetComponent<miverix_smallBall>().outBalls=false;
					reverseBall.transform.parent=miverix_playgame.getInstance().parentBall.transform;
				}
				if(miverix_playgame.getInstance().modeType==3){
					miverix_playgame.getInstance().modetype3ID++;
					miverix_playgame.getInstance().Ismodetype=false;
				}
			}else if(isSuccess){//形成内圈的小球就不转了
				isTranslate=false;
			}
		}
		//除了刚发射和转动的小球，其余的小球都向后移动
		if(m_isTranslate&&outBalls){
			_delTime+=Time.deltaTime;
			// t = _delTime*20 finishes the one-unit slide in about 0.05 s; at 0.98 the ball snaps
			// to the exact slot, re-enables firing and saves the new y as the base for the next
			// slide.
			transform.position=new Vector3(0,Mathf.Lerp(savePosition,savePosition-1,_delTime*20),0);
			if(savePosition-transform.position.y>=0.98f){
				_delTime=0;
				transform.position=new Vector3(0,savePosition-1,0);
				m_isTranslate=false;
				miverix_playgame.getInstance().isTouchMove=true;
				savePositionY();
			}
		}
	}
	/// <summary>
	/// Touching a landed inBall ends the level as Dead, turns the background red and starts the
	/// dead animation 0.1 s later; isadmob keeps the sounds to one play per level.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag=="inBall"){
			GameState.m_currentState=GameState._currentState.Dead;
			isSuccess=true;
			isTranslate=false;
			miverix_playgame.getInstance().isSuccess=false;
			if(miverix_playgame.getInstance().isadmob==false){
				soundControl.getInstance().playCollider();
				soundControl.getInstance().playLose();
				miverix_playgame.getInstance().isadmob=true;
				miverix_playgame.getInstance().adshow();
			}
			Camera.main.backgroundColor=new Color(1,0,0.1f);
			GameState.m_currentState=GameState._currentState.Dead;
			Invoke("deadAnimation",0.1f);
		}
	}
	void deadAnimation(){
		miverix_bigBallControl.getInstance().deadAnimation();
	}
	public void savePositionY(){
		savePosition=transform.position.y;
	}
	public void openCollider(){
		gameObject.GetComponent<CircleCollider2D>().enabled=true;
	}
}
