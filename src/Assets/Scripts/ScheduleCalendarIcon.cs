/*
 * Fades the icon in on start by tweening alpha from 0 to 1 over 0.2 seconds, with iTween calling
 * FadeIn with each value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScheduleCalendarIcon : MonoBehaviour {

		// Use this for initialization
		void Start () {
				Hashtable hash = new Hashtable ();
				hash.Add ("from", 0f);
				hash.Add ("to", 1f);
				hash.Add ("time", 0.2f);
				hash.Add ("onupdate", "FadeIn");

				iTween.ValueTo (this.gameObject, hash);
		}

		void FadeIn(float value){
				GetComponent<Image> ().color = new Color (1, 1, 1, value);
		}
}
