/*
 * Fills up to five choice buttons from a '/'-separated field of the event row, hides the unused or
 * "-" ones, and reports the clicked number to EventManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventChoices : MonoBehaviour {
	private EventData.Param eventDataParam;
	public GameObject choices_1;
	public GameObject choices_2;
	public GameObject choices_3;
	public GameObject choices_4;
	public GameObject choices_5;

    /// <summary>
    /// 選択肢のテキスト表示用
    /// </summary>
    /// <param name="occurEventData">イベントデータ</param>
	public void SetChoicesData(EventData.Param occurEventData){
		eventDataParam = occurEventData;
		// At least two segments are needed, since indexes 0 and 1 are read without a length check,
		// and segments past the fifth are ignored. E.g. "Yes/No/-" shows buttons 1 and 2 and hides
		// 3, 4 and 5.
		string[] choicesMessage = eventDataParam.choices.Split ('/');

        // テキストが”-”だとき非表示
		if (choicesMessage [0] != "-") {
			choices_1.transform.Find ("choices_1_txt").GetComponent<Text> ().text = choicesMessage [0];
		} else {
			choices_1.SetActive(false);
		}
		if (choicesMessage [1] != "-") {
			choices_2.transform.Find ("choices_2_txt").GetComponent<Text> ().text = choicesMessage [1];
		} else {
			choices_2.SetActive(false);
		}
		if (choicesMessage.Length >= 3) {
			if (choicesMessage [2] != "-") {
				choices_3.transform.Find ("choices_3_txt").GetComponent<Text> ().text = choicesMessage [2];
			} else {
				choices_3.SetActive(false);
			}
		} else {
			choices_3.SetActive(false);
		}
		if (choicesMessage.Length >= 4) {
			if (choicesMessage [3] != "-") {
				choices_4.transform.Find ("choices_4_txt").GetComponent<Text> ().text = choicesMessage [3];
			} else {
				choices_4.SetActive(false);
			}
		} else {
			choices_4.SetActive(false);
		}
		if (choicesMessage.Length >= 5) {
			if (choicesMessage [4] != "-") {
				choices_5.transform.Find ("choices_5_txt").GetComponent<Text> ().text = choicesMessage [4];
			} else {
				choices_5.SetActive(false);
			}
		} else {
			choices_5.SetActive(false);
		}
	}

    /// <summary>
    /// クリック時の処理
    /// </summary>
    /// <param name="choiceNo">数字選択肢</param>
	public void Choices_Click(int choiceNo) {
		SoundManager.Instance.PlaySE (SoundManager.ENUM_SE.SELECT, 0.7f);
		// The choice number goes to ChoiseResult on the EventWindow object's EventManager, then
		// this panel destroys itself.
		GameObject.Find ("EventWindow").GetComponent<EventManager> ().ChoiseResult (choiceNo);
		Destroy (gameObject);
	}
}
