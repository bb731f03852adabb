/*
 * Keeps one audio object across scenes, adding five AudioSources, one per clip, with fixed
 * volumes, of which only the background loops. The music PlayerPrefs value (0 means off) sets
 * backgroundMusicTurnOff, which gates every effect as well as the music. playBackground and
 * pauseBackground toggle that flag, and Update sets isAdShow back to true 15 seconds after it is
 * cleared.
 */
using UnityEngine;
public class soundControl : MonoBehaviour {
	public bool backgroundMusicTurnOff=true;
	public AudioClip menu_background;
	public AudioClip chaqiu;
	public AudioClip successClip;
	public AudioClip loseClip;
	public AudioClip colliderClip;
	private AudioSource menuBackgroundSource;
	private AudioSource chaqiuSource;
	private AudioSource successSource;
	private AudioSource loseSource;
	private AudioSource colliderSource;
	public bool isAdShow=true;
	public int buyType;
	public int _adCount;
	public static soundControl m_soundControl;
	private float adtime;
	void Start () {
		DontDestroyOnLoad(gameObject);
		if(PlayerPrefs.GetInt("music")==0){
			backgroundMusicTurnOff=false;
		}else{
			backgroundMusicTurnOff=true;
		}
		// The static instance is set in Start, so getInstance returns null until this Start has
		// run.
		m_soundControl=this;
		menuBackgroundSource=gameObject.AddComponent<AudioSource>();
		menuBackgroundSource.clip=menu_background;
		menuBackgroundSource.volume=1.0f;
		menuBackgroundSource.loop=true;
		chaqiuSource=gameObject.AddComponent<AudioSource>();
		chaqiuSource.clip=chaqiu;
		chaqiuSource.volume=0.6f;
		chaqiuSource.loop=false;
		successSource=gameObject.AddComponent<AudioSource>();
		successSource.clip=successClip;
		successSource.volume=0.7f;
		successSource.loop=false;
		loseSource=gameObject.AddComponent<AudioSource>();
		loseSource.clip=loseClip;
		loseSource.volume=0.3f;
		loseSource.loop=false;
		colliderSource=gameObject.AddComponent<AudioSource>();
		colliderSource.clip=colliderClip;
		colliderSource.volume=0.6f;
		colliderSource.loop=false;
		if(backgroundMusicTurnOff==true){
			menuBackgroundSource.Play();
		}
	}
	public void playBackground(){
		// Changes only the in-memory flag; the music preference is not written here.
		backgroundMusicTurnOff=true;
		menuBackgroundSource.Play();
	}
	public void pauseBackground(){
		backgroundMusicTurnOff=false;
		menuBackgroundSource.Pause();
	}
	public void playCollider(){
		if(backgroundMusicTurnOff==true){
			colliderSource.Play();
		}
	}
	public void playChaqiu(){
		if(backgroundMusicTurnOff==true){
			chaqiuSource.Play();
		}
	}
	public void playSuccess(){
		if(backgroundMusicTurnOff==true){
			successSource.Play();
		}
	}
	public void playLose(){
		if(backgroundMusicTurnOff==true){
			loseSource.Play();
		}
	}
	void Update(){
		// adtime counts up only while isAdShow is false and resets to 0 when it re-arms.
		if(isAdShow==false){
			adtime+=Time.deltaTime;
			if(adtime>=15){
				adtime=0;
				isAdShow=true;
			}
		}
	}
	public static soundControl getInstance(){
		return m_soundControl;
	}
}
