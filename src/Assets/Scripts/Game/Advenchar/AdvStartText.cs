/*
 * One and a half seconds after Start, advances the adventure by calling NextStep on the
 * AdventureProc found by name.
 */
using UnityEngine;

public class AdvStartText : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Invoke("DestroyEffectText", 1.5f);
	}
	
    public void DestroyEffectText()
    {
        GameObject.Find(Constant.GO_ADV_PROC_WINDOW).GetComponent<AdventureProc>().NextStep();
    }
}
