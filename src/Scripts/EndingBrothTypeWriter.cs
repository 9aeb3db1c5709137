/*
 * Typewriter for a list of messages. StartMessage shows one entry, and Update reveals one more
 * character each time stringTime has passed. PushMsgBox either skips to the end of the current
 * entry or moves to the next one. After the last entry, a press calls EndingEndProcess on the
 * object named EndingWindow, and does so only once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EndingBrothTypeWriter : MonoBehaviour {

	public Text text;			//実際にテキストを書き込むテキストウィンドウ
	public float stringTime;	//一文字表示するのに必要な時間

	private string[] messageAry;	//テキストの配列
	private int part;			//何番目のメッセージを読み込んでいるか
	private string allText;		//現在読み込んでいるテキスト
	private float timer;
	private int i;				//テキストインデックス
	private bool typewriteFlg;	//テキストが出力しているかどうかのフラグ
	private bool arrowFlg;		//メッセージを先に進めたかどうかのフラグ
	private bool endingFlg;		//最終メッセージまで行ったらtrue

	void Awake () {
		typewriteFlg = false;

	}

	/// <summary>メッセージの配列を設定し、読み込み位置を先頭に戻す</summary>
	public void initMessage(string[] msgText){
		messageAry = msgText;
		part = 0;
	}

	/// <summary>メッセージを出力する</summary>
	public void StartMessage(){
		allText = messageAry[part];
		text.text = string.Empty;
		i = 0;
		typewriteFlg = true;
		arrowFlg = false;
		iTween.Stop(gameObject);
	}

	void Update(){

		if(typewriteFlg){

			timer += Time.deltaTime;
			if(timer >= stringTime){
				timer = 0;
				// Substring(0, i) shows the first i characters. Once i passes the full length,
				// typing stops and a looping ping-pong tween starts.
				text.text = allText.Substring(0,i);
				i ++;
			}

			if(i > allText.Length){
				typewriteFlg = false;
				//非同期処理で矢印アイコンを点滅させる
				Hashtable hash = new Hashtable();
				hash.Add("from", 0.0f);
				hash.Add("to", 1f);
				hash.Add("easetype", iTween.EaseType.linear);
				hash.Add("time", 1f);
				hash.Add("onupdate", "FadeArrow");
				hash.Add("looptype",iTween.LoopType.pingPong);
				iTween.ValueTo(gameObject, hash);
			}
		}
	}

	/// <summary>矢印アイコンを点滅させる</summary>
	private void FadeArrow(float value){}

	/// <summary>メッセージを先に進める</summary>
	public void PushMsgBox(){

		if(typewriteFlg && i != allText.Length){
			// Setting i to one short of the length makes the next two timer ticks print the whole
			// text and end typing.
			i = allText.Length -1;
		} else {
			arrowFlg = true;
			part ++;
			if(part >= messageAry.Length){
				// endingFlg stops repeated presses from running the ending's end process again.
				if(!endingFlg){
					endingFlg = true;
					GameObject.Find("EndingWindow").GetComponent<EndingManager>().EndingEndProcess();
				}
			} else {
				StartMessage();
			}
		}
	}
}
