/*
 * Removes the trap effect object 3 seconds after it starts.
 */
using UnityEngine;

/// <summary>
/// トラップエフェクトを消す
/// </summary>
public class TrapEffect : MonoBehaviour {
	private void Start () {
		Destroy(gameObject, 3.0f);
	}
}
