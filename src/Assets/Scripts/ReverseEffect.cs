/*
 * Destroys this object once the effect's particle system has no live particles left.
 */
using UnityEngine;

/// <summary>
/// リバースエフェクト
/// </summary>
public class ReverseEffect : MonoBehaviour {
	public GameObject effect;

	private void Update () {
		if (!effect.particleSystem.IsAlive()) {
			Destroy(gameObject);
		}
	}
}
