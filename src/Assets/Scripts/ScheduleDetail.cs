/*
 * Fills a popup for one schedule entry: its icon, its name, an arrow for each of five stats, and
 * the fatigue and money for a full week. In Awake the popup takes the name that
 * ScheduleManager.CloseScheduleDetail looks for and parents itself under ui_popup_place.
 * ScheduleManager.ViewDetail creates it and then sends InitDetail with the Param whose icon
 * matches the pressed button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScheduleDetail : MonoBehaviour {
  // 1週間の日数
  private const int WEEK_DAYS = 5;

  // 各ステータスのアイコン
  public Image icon;
  public Text txtName;
  public Text txtFatigue;
  public Text txtMoney;
  public Image arrowStr;
  public Image arrowInt;
  public Image arrowDex;
  public Image arrowApl;
  public Image arrowMrl;
  public Image txtMoneyLabel;
  public Sprite moneyLabelHiyou;
  public Sprite moneyLabelHousyu;
  public Sprite arrowUp;
  public Sprite arrowDown;
  public Sprite arrowEqual;

  // Use this for initialization
  void Awake () {
    // このオブジェクトの名前をセットします.
    this.name = Constant.GO_SCHEDULE_DETAIL_WINDOW;

    // 親オブジェクトを設定します.
    this.transform.SetParent( GameObject.Find( "ui_popup_place" ).transform );
    this.transform.localPosition = new Vector2( 0f, 20f );
    this.transform.localScale    = new Vector2( 1.0f, 1.0f );
	}

  /// <summary>
  /// 詳細セット
  /// </summary>
  /// <param name="param">Parameter.</param>
  public void InitDetail( ScheduleDatas.Param param ) {
    // アイコン
    this.icon.sprite = Resources.Load<Sprite>( Constant.ICON_SCHEDULE_DIR + param.icon );
    
    // 表示文字列
    this.txtName.text = param.name;

    // 各ステータス
    if ( param.status_str > 0 ) {
      this.arrowStr.sprite = this.arrowUp;
    } else if ( param.status_str < 0 ) {
      this.arrowStr.sprite = this.arrowDown;
    } else {
      this.arrowStr.sprite = this.arrowEqual;
    }
    if ( param.status_int > 0 ) {
      this.arrowInt.sprite = this.arrowUp;
    } else if ( param.status_int < 0 ) {
      this.arrowInt.sprite = this.arrowDown;
    } else {
      this.arrowInt.sprite = this.arrowEqual;
    }
    if ( param.status_dex > 0 ) {
      this.arrowDex.sprite = this.arrowUp;
    } else if ( param.status_dex < 0 ) {
      this.arrowDex.sprite = this.arrowDown;
    } else {
      this.arrowDex.sprite = this.arrowEqual;
    }
    if ( param.status_apeal > 0 ) {
      this.arrowApl.sprite = this.arrowUp;
    } else if ( param.status_apeal < 0 ) {
      this.arrowApl.sprite = this.arrowDown;
    } else {
      this.arrowApl.sprite = this.arrowEqual;
    }
    if ( param.status_moral > 0 ) {
      this.arrowMrl.sprite = this.arrowUp;
    } else if ( param.status_moral < 0 ) {
      this.arrowMrl.sprite = this.arrowDown;
    } else {
      this.arrowMrl.sprite = this.arrowEqual;
    }

    // 疲労度
    this.txtFatigue.text = ( param.status_fatigue * ScheduleDetail.WEEK_DAYS ).ToString();

    // 費用
    if ( param.reward > 0 ) {
      this.txtMoneyLabel.sprite = this.moneyLabelHousyu;
      this.txtMoney.text = ( param.reward * ScheduleDetail.WEEK_DAYS ) + " G";
    } else {
      this.txtMoneyLabel.sprite = this.moneyLabelHiyou;
      this.txtMoney.text = Mathf.Abs( param.reward * ScheduleDetail.WEEK_DAYS ) + " G";
    }
  }
}
