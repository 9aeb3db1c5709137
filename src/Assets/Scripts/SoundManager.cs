using UnityEngine;

/*
 * GameObjectで「SoundManager」タグをつければ
 * 呼び出しどこのシーンでも動かせます
 */
/// <summary>
/// サウンドマネージャークラス
/// </summary>
public partial class SoundManager : MonoBehaviour {
	protected static SoundManager instance;
	
	public AudioClip[] BGM;		//BGM
	public AudioClip[] SE;		//SE
	public AudioClip[] Voice;	//VOICE
	
	
	private AudioSource BGMsource;					//BGM
	private AudioSource[] SEsources		 = new AudioSource[16];	//同時16再生可能SE
	private AudioSource[] VoiceSources	 = new AudioSource[16];	//同時16再生可能Voice
	
	public SoundVolume volume = new SoundVolume();

	/// <summary>
	/// BGMの種別
	/// </summary>
	public enum ENUM_BGM{
		MAIN = 0,	//メインシーン
		ADVENTURE,	//冒険画面
		SCHEDULEPROC,	//スケジュール実行時
		BATTLE,		//戦闘時
		TITLE,			//タイトル
		OPENING,			//オープニング
		ENDING,			//エンディング
		EVENT_INDOOR,	//屋内
		EVENT_TOWN,		//町
		EVENT_BATTLE,	//バトル
		EVENT_DANCE,	//ダンス
		EVENT_PRE_ENDING,	//エンディング前
		EVENT_FOREST,	// 森
		EVENT_KNIGHT,		// 騎士
		EVENT_BAR	,	//Bar
	}

	/// <summary>
	/// 効果音の種別
	/// </summary>
	public enum ENUM_SE{
		SCH_PEN = 0,	//スケジュール入力時のペン
		SCH_HANKO,		//スケジュール入力時のハンコ
		ADV_ATTACK,		//冒険時の攻撃
		BUTTON,			//ボタンを押下
		SELECT_CARD,	//カードを選択する
		SELECT,	//選択する
		ADV_BAKUHA,
		COIN,
		ITEM
	}

	/// <summary>
	/// キャラの声の種別
	/// </summary>
	public enum ENUM_VOICE{}
	
	/// <summary>
	/// Finds the first SoundManager on demand and caches it. If none exists, it logs an error and
	/// returns null.
	/// </summary>
	public static SoundManager	Instance {		//SoundManager.Instanceで呼び出し可能
		get {
			if (instance == null) {
				instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				if (instance == null) {
					Debug.LogError("SoundManager Instance Error");
				}
			}
			return instance;
	  }
	}		
	
	void	Awake(){	//最初に1回だけ実行される
		//複数出現しないように
		GameObject[] objects = GameObject.FindGameObjectsWithTag("SoundManager");
		// Counts only objects tagged SoundManager. Destroy takes effect at the end of the frame,
		// so a duplicate still runs the rest of Awake.
		if(objects.Length > 1){
			Destroy(this.gameObject);
		}else{
			DontDestroyOnLoad(this.gameObject);
		}
		BGMsource = gameObject.AddComponent<AudioSource>();			
	  	BGMsource.loop = true;
	  	
	  	for(int i = 0 ; i < SEsources.Length ; i++){
			SEsources[i] = gameObject.AddComponent<AudioSource>();			
		}

	  	for(int i = 0 ; i < VoiceSources.Length ; i++){
			VoiceSources[i] = gameObject.AddComponent<AudioSource>();			
		}
	}
	
	/// <summary>
	/// 音の管理
	/// </summary>
	void Update () {
		//音のデフォルトの音量とミュート値を取得
		BGMsource.mute 		= volume.Mute;
		// Runs every frame and overwrites mute and volume on all 33 sources from volume, so values
		// set directly on a source do not last.
		foreach (AudioSource se in SEsources){
			se.mute	 				= volume.Mute;
		}
		foreach (AudioSource voice in VoiceSources){
			voice.mute	 		   = volume.Mute;
		}
		
		BGMsource.volume 		= volume.BGM;
		foreach (AudioSource se in SEsources){
			se.volume	 				= volume.SE;
		}
		foreach (AudioSource voice in VoiceSources){
			voice.volume 		   = volume.Voice;
		}
	}

	/// <summary>
	/// 引き数はBGM番号、音量、ループフラグ
	/// </summary>
	public void PlayBGM(ENUM_BGM bgmNo, float volumeNum = 0.6f ,bool loopFlg = true){
		int no = (int)bgmNo;
		// A missing key reads as 1, meaning sound on. Any other value blocks new playback but
		// leaves sounds already playing.
		if(PlayerPrefs.GetInt(Constant.SOUND_FLG_NAME,1) == 1){
			//指定の音がなかったらリターン
			if(no < 0 || BGM.Length <= no) return;
			//既に鳴っているならリターン
			if(BGMsource.clip == BGM[no]) return;

			//once or loop
			BGMsource.loop = loopFlg;
			//音量一時ストア
			volume.BGM = volumeNum;
			//音を再生
			BGMsource.Stop();
			BGMsource.clip = BGM [no];
			BGMsource.Play();
		}
	}

	/// <summary>
	/// BGM再生停止
	/// </summary>
	public void StopBGM(){
		BGMsource.Stop();
		// PlayBGM skips a request whose clip is already assigned, even after a non-looping track
		// ends. Clearing the clip here lets that track start again.
		BGMsource.clip = null;
	}

	/// <summary>
	/// 音を引き数に入れて使ってね、
	/// </summary>
	public void PlaySE(ENUM_SE seNo , float volumeNum = 0.7f){
		int no = (int)seNo;
		if(PlayerPrefs.GetInt(Constant.SOUND_FLG_NAME,1) == 1){
			//指定の音がなかったらリターン
			if(no < 0 || SE.Length <= no) return;

			//空いてる再生機を探して再生
			foreach (AudioSource se in SEsources) {
				// When all 16 sources are busy, the request is dropped without error.
				if(se.isPlaying == false)
				{
					// volume.SE is shared, and Update applies it to every SE source, so this
					// call's volume also changes sounds already playing.
					se.clip = SE [no];
					//音量一時ストア
					volume.SE = volumeNum;
					se.Play();
					return;
				}
			}	
		}		
	}

	/// <summary>
	/// SE再生停止
	/// </summary>
	public void StopSE(){
		//全ての再生機を停止
		foreach (AudioSource se in SEsources) {
			se.Stop();
			se.clip = null;
		}	
	}


	/// <summary>
	/// キャラの声を再生する
	/// </summary>
	public void PlayVoice(ENUM_VOICE voiceNo, float volumeNum = 1.0f)
	{
		// ENUM_VOICE has no members, so only a cast integer can select a voice.
		int no = (int)voiceNo;
		if(PlayerPrefs.GetInt(Constant.SOUND_FLG_NAME,1) == 1){
			//指定の音がなかったらリターン
			if(no < 0 || Voice.Length <= no) return;

			//空いてる再生機を探して再生
			foreach (AudioSource s in VoiceSources) {
				if(s.isPlaying == false)
				{
					s.clip = Voice [no];
					//音量一時ストア
					volume.Voice = volumeNum;
					s.Play();
					return;
				}
			}	
		}
	}

	/// <summary>
	/// キャラの声を停止させる
	/// </summary>
	public void StopVoice(){
		//全ての再生機を停止
		foreach (AudioSource voice in VoiceSources) {
			voice.Stop();
			voice.clip = null;
		}	
	}
}

/// <summary>
/// サウンド設定クラス
/// </summary>
public class SoundVolume{
	/// <summary>
	/// サウンドの倍率
	/// </summary>
	public float BGM 	= 1.0f;
	public float Voice 	= 1.0f;
	public float SE 	= 1.0f;
	/// <summary>
	/// サウンドを出力するかどうか
	/// </summary>
	public bool	 Mute	= false;

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(){
		this.BGM 	= 1.0f;
		this.Voice 	= 1.0f;
		this.SE 	= 1.0f;
		this.Mute	= false;
	}
}
