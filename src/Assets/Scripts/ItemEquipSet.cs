/*
 * On start, sets unit scale and places the object at local position (0, 1708).
 */
using UnityEngine;

public class ItemEquipSet : MonoBehaviour {


    void Awake()
    {

    }

	void Start () {
        this.transform.localScale = new Vector2(1f, 1f);
        this.transform.localPosition = new Vector2(0, 1708);
    }
}
