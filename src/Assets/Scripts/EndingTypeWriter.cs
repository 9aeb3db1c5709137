/*
 * Types messages into a Text one character every stringTime seconds: initMessage stores the array
 * and StartMessage begins the current part. Once a part is complete, a looping iTween value tween
 * starts, calling the empty FadeArrow. PushMsgBox either skips ahead in the current part or moves
 * to the next one. After the last part it calls ShowEndingName on EndingWindow once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class EndingTypeWriter : MonoBehaviour {
	public Text text;		//テキスト
	public float stringTime;	//再生速度
	string[] messageAry;		//再生用の文字配列
	int part;			//再生用の文字配列が何番目に格納されているか

	string allText;		//全文取得用変数
	float timer;
	int i;
	bool typewriteFlg;
	bool arrowFlg;
	bool endingFlg;

	void Awake(){
		typewriteFlg = false;
	}
	//初期化
	public void initMessage(string[] msgText){
		messageAry = msgText;
		part = 0;
	}
	//再生開始
	public void StartMessage(){
		allText = messageAry[part];
		text.text = string.Empty;
		i = 0;
		typewriteFlg = true;
		arrowFlg = false;
		iTween.Stop (gameObject);
	}
	void Update () {
		//再生
		if (typewriteFlg) {
			timer += Time.deltaTime;
			if (timer >= stringTime) {
				timer = 0;
				text.text = allText.Substring (0, i);
				i++;
			}

			//再生中の更新
			if (i > allText.Length) {
				typewriteFlg = false;
				Hashtable hash = new Hashtable();
				hash.Add ("from", 0.0f);
				hash.Add ("to", 1.0f);
				hash.Add ("easetype",iTween.EaseType.linear);
				hash.Add ("time",1.0f);
				hash.Add ("onupdate","FadeArrow");
				hash.Add ("looptype",iTween.LoopType.pingPong);
				iTween.ValueTo (gameObject, hash);
			}
		}
	}
	void FadeArrow(float value){
	}
	public void PushMsgBox(){
		if(typewriteFlg && i !=allText.Length){
			// Skips to one short of the end, so the next tick shows all but the last character and
			// the following one shows all of it. For example, with "abc": i=2 gives "ab", i=3
			// gives "abc", and i=4 ends typing.
			i = allText.Length-1;
		}else{
			arrowFlg = true;
			part++;
			if(part >= messageAry.Length){
				//次に進む
				if(!endingFlg){
					endingFlg = true;
					GameObject.Find("EndingWindow").GetComponent<EndingManager>().ShowEndingName();
				}
			}else{
				StartMessage();
			}
		}
	}
}
