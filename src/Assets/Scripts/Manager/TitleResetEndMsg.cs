using UnityEngine;
using UnityEngine.UI;

public class TitleResetEndMsg : MonoBehaviour {

	// Use this for initialization
	void Start () {

        transform.SetParent(GameObject.Find("Canvas").transform);
        transform.localPosition = Vector2.zero;
        transform.localScale = Vector2.one;
        // Removes itself 2 s after Start with no button needed.
        Destroy(this.gameObject, 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
