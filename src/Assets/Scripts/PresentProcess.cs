/*
 * Button handlers for one present entry. They send either this object or the stored gold amount to
 * the object named "BirthEvent". SetGold must run before PresentGold.
 */
using UnityEngine;

public class PresentProcess : MonoBehaviour {
    private int presentGold;

	// Use this for initialization
	void Start () {
        this.transform.localScale = new Vector2(1f, 1f);
        
	}

    public void PresentItem()
    {
        GameObject.Find("BirthEvent").SendMessage("PresentItem", this.gameObject);
    }

    public void SetGold(int gold)
    {
        presentGold = gold;
    }

    public void PresentGold()
    {
        GameObject.Find("BirthEvent").SendMessage("PresentGold", presentGold);
    }
    
}
