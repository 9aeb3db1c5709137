/*
 * Plays the coin sound each time a particle collides with another object.
 */
using UnityEngine;

/// <summary>
/// 金貨パーティクル
/// </summary>
public class CoinParticle : MonoBehaviour {
	void OnParticleCollisionEnter (GameObject other) {
		SoundManager.Instance.PlaySE(SoundManager.ENUM_SE.COIN, 0.7f);
	}
}
