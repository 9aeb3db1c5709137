/*
 * Removes its own game object half a second after it starts.
 */
using UnityEngine;

public class ActionAttackEffect : MonoBehaviour {

	void Start () {
		Destroy(this.gameObject,0.5f);
	}


}
