/*
 * Shows the active girl's profile and stats in a sliding status window and refreshes it once per
 * second. Awake takes gameData.activeGirl. Start caches the Text, Slider and fill Image under each
 * stat object, fills them with SetData, and slides the window in. Update repeats SetData every
 * second from the girl held since Awake. FadeOutWindow slides the window down and then destroys
 * it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class StatusWindowManager : MonoBehaviour
{
		private const float POSITION_ACTIVE_Y = 0;
		/// <summary>
		/// Off-screen offset used by both the entry and exit slides.
		/// </summary>
		private const float POSITION_PASSIVE_Y = -300;
		
		private const float WINDOW_MOVE_SPEED = 0.15f;

		/// <summary>
		/// Seconds between refreshes in Update.
		/// </summary>
		private const float UPDATE_TIMING = 1.0f;

		private float timer;
		private GameData gameData;
		/// <summary>
		/// Taken once in Awake, so a different activeGirl chosen later is not picked up by this
		/// window.
		/// </summary>
		private SaveData.GirlsData girl;

		public GameObject objName;
		public GameObject objAge;
		public GameObject objRenown;
		public GameObject objHeight;
		public GameObject objWeight;
		public GameObject objThreeSize;
		public GameObject objStr;
		public GameObject objInt;
		public GameObject objApeal;
		public GameObject objMoral;
		public GameObject objFatigue;

		private Text numName;
		private Text numAge;
		private Text numHeight;
		private Text numWeight;
		private Text numThreeSize;
		private Text numRenown;
		private Text numStr;
		private Text numInt;
		private Text numApeal;
		private Text numMoral;
		private Text numFatigue;
		private Slider sliderRenown;
		private Slider sliderStr;
		private Slider sliderInt;
		private Slider sliderApeal;
		private Slider sliderMoral;
		private Slider sliderFatigue;
		private Image sliderBarRenown;
		private Image sliderBarStr;
		private Image sliderBarInt;
		private Image sliderBarApeal;
		private Image sliderBarMoral;
		private Image sliderBarFatigue;

		/// <summary>
		/// Fill sprites chosen by sign: bar_plus for values of zero or more, bar_minus for negative
		/// values.
		/// </summary>
		public Sprite bar_plus;
		public Sprite bar_minus;

		void Awake ()
		{
				// GameObject名を設定
				this.name = Constant.GO_MAIN_STATUS_WINDOW;
				gameData = GameObject.FindGameObjectWithTag ("GameData").GetComponent <GameData> ();
				girl = gameData.activeGirl;
		}
		
		void Start ()
		{
				// InitStatusWindow must run before SetData, which writes through the cached
				// references.
				InitStatusWindow ();
				SetData ();
				FadeInWindow ();
		}
		
			/// <summary>
			/// Fades the in window.
			/// </summary>
			public void FadeInWindow ()
			{
					Hashtable args = new Hashtable ();
					args.Add ("y", POSITION_PASSIVE_Y);
					args.Add ("time", WINDOW_MOVE_SPEED);
					args.Add ("easetype", iTween.EaseType.easeInOutExpo);
					args.Add ("islocal", true);
					// MoveFrom starts at y = -300 and animates to the window's current position
					// over 0.15 seconds.
					iTween.MoveFrom (gameObject, args);
			}
		/// <summary>
		/// Fades the out window.
		/// </summary>
		public void FadeOutWindow ()
		{
				Hashtable args = new Hashtable ();
				args.Add ("y", POSITION_PASSIVE_Y);
				args.Add ("time", WINDOW_MOVE_SPEED);
				args.Add ("easetype", iTween.EaseType.easeInOutExpo);
				args.Add ("oncompletetarget", gameObject);
				// DestroyWindow is invoked by name when the slide finishes.
				args.Add ("oncomplete", "DestroyWindow");
				args.Add ("islocal", true);
				iTween.MoveTo (gameObject, args);
		}
		
		/// <summary>
		/// Destroies the window.
		/// </summary>
		private void DestroyWindow ()
		{
				Destroy (gameObject);
		}
		
		private void InitStatusWindow ()
		{
				// Each stat object needs a child named num, and stat rows also need slider with
				// its Fill image. If a child is missing, Find returns null and GetComponent
				// throws.
				numName = objName.transform.Find ("num").GetComponent<Text> ();
				
				numAge = objAge.transform.Find ("num").GetComponent<Text> ();
				
				numHeight = objHeight.transform.Find ("num").GetComponent<Text> ();
				
				numWeight = objWeight.transform.Find ("num").GetComponent<Text> ();
				
				numThreeSize = objThreeSize.transform.Find ("num").GetComponent<Text> ();
				
				numRenown = objRenown.transform.Find ("num").GetComponent<Text> ();
				sliderRenown = objRenown.transform.Find ("slider").GetComponent<Slider> ();
				sliderBarRenown = objRenown.transform.FindChild ("slider/Fill Area/Fill").GetComponent <Image> ();
				
				numStr = objStr.transform.Find ("num").GetComponent<Text> ();
				sliderStr = objStr.transform.Find ("slider").GetComponent<Slider> ();
				sliderBarStr = objStr.transform.FindChild ("slider/Fill Area/Fill").GetComponent <Image> ();

				numInt = objInt.transform.Find ("num").GetComponent<Text> ();
				sliderInt = objInt.transform.Find ("slider").GetComponent<Slider> ();
				sliderBarInt = objInt.transform.FindChild ("slider/Fill Area/Fill").GetComponent <Image> ();

				numApeal = objApeal.transform.Find ("num").GetComponent<Text> ();
				sliderApeal = objApeal.transform.Find ("slider").GetComponent<Slider> ();
				sliderBarApeal = objApeal.transform.FindChild ("slider/Fill Area/Fill").GetComponent <Image> ();
				
				numMoral = objMoral.transform.Find ("num").GetComponent<Text> ();
				sliderMoral = objMoral.transform.Find ("slider").GetComponent<Slider> ();
				sliderBarMoral = objMoral.transform.FindChild ("slider/Fill Area/Fill").GetComponent <Image> ();
				
				numFatigue = objFatigue.transform.Find ("num").GetComponent<Text> ();
				sliderFatigue = objFatigue.transform.Find ("slider").GetComponent<Slider>();
				sliderBarFatigue = objFatigue.transform.FindChild ("slider/Fill Area/Fill").GetComponent <Image> ();
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		public void SetData ()
		{
				numName.text = girl.name;
				numAge.text = girl.age.ToString ();
				numHeight.text = girl.height + " cm";
				numWeight.text = girl.weight + " kg";
				// For example, bust 85, waist 58 and hip 86 give B:85/W:58/H:86.
				numThreeSize.text = "B:" + girl.bust + "/W:" + girl.waist + "/H:" + girl.hip;
				// The n0 format shows no decimals and adds group separators, e.g. 12345 shows as
				// 12,345 in an English culture.
				numRenown.text = girl.renown.ToString ("n0");
				// The slider shows magnitude only, and the fill sprite carries the sign. For
				// example, strength -25 shows -25 as text, 25 on the slider and bar_minus. The
				// slider clamps values outside its own range.
				sliderRenown.value = Mathf.Abs (girl.renown);
				if (girl.renown >= 0) {
						sliderBarRenown.sprite = bar_plus;
				} else {
						sliderBarRenown.sprite = bar_minus;
				}
				
				numStr.text = girl.strength.ToString ("n0");
				sliderStr.value = Mathf.Abs (girl.strength);
				if (girl.strength >= 0) {
						sliderBarStr.sprite = bar_plus;
				} else {
						sliderBarStr.sprite = bar_minus;
				}

				numInt.text = girl.intelligence.ToString ("n0");
				sliderInt.value = Mathf.Abs (girl.intelligence);
				if (girl.intelligence >= 0) {
						sliderBarInt.sprite = bar_plus;
				} else {
						sliderBarInt.sprite = bar_minus;
				}

				numApeal.text = girl.appeal.ToString ("n0");
				sliderApeal.value = Mathf.Abs (girl.appeal);
				if (girl.appeal >= 0) {
						sliderBarApeal.sprite = bar_plus;
				} else {
						sliderBarApeal.sprite = bar_minus;
				}
				
				numMoral.text = girl.moral.ToString ("n0");
				sliderMoral.value = Mathf.Abs (girl.moral);
				if (girl.moral >= 0) {
						sliderBarMoral.sprite = bar_plus;
				} else {
						sliderBarMoral.sprite = bar_minus;
				}
				
				numFatigue.text = girl.fatigue.ToString ("n0");
				sliderFatigue.value = Mathf.Abs (girl.fatigue);
				if (girl.fatigue >= 0) {
						sliderBarFatigue.sprite = bar_plus;
				} else {
						sliderBarFatigue.sprite = bar_minus;
				}


		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update ()
		{
				timer += Time.deltaTime;
				if (timer >= UPDATE_TIMING) {
						// The timer is reset to zero rather than reduced by one second, so any
						// overshoot is dropped: 0.98 + 0.05 = 1.03 triggers a refresh and restarts
						// from 0.
						timer = 0.0f;
						SetData ();
				}
		}
}
