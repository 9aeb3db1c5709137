/*
 * Plays the effect shown when a card is chosen during an adventure. MoveEffect places the particle
 * effect at the chosen card's slot and eases it to the goal point. Update destroys this object
 * once the particles have finished.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 冒険選択時のカードへの演出
/// </summary>
public class CardMoveEffect : MonoBehaviour {
	public GameObject effect;
	private Vector3 GOAL_VECTOR = new Vector3(0.0f, 1.2f, 10.0f);
	/// <summary>
	/// Twelve card slots in two rows of six, both rows sharing the same x values.
	/// </summary>
	private Vector3[] CARD_VECTOR = {
		new Vector3(-1.8f, -1.1f, 10.0f), 
		new Vector3(-1.1f, -1.1f, 10.0f), 
		new Vector3(-0.35f, -1.1f, 10.0f), 
		new Vector3(0.35f, -1.1f, 10.0f), 
		new Vector3(1.1f, -1.1f, 10.0f), 
		new Vector3(1.8f, -1.1f, 10.0f), 
		new Vector3(-1.8f, -2.5f, 10.0f), 
		new Vector3(-1.1f, -2.5f, 10.0f), 
		new Vector3(-0.35f, -2.5f, 10.0f), 
		new Vector3(0.35f, -2.5f, 10.0f), 
		new Vector3(1.1f, -2.5f, 10.0f), 
		new Vector3(1.8f, -2.5f, 10.0f)
	};

	/// <summary>
	/// no selects a slot from 0 to 11.
	/// </summary>
	public void MoveEffect (int no) {
		// エフェクトの移動
		effect.transform.localPosition = CARD_VECTOR[no];
		Hashtable hash = new Hashtable();
		hash.Add("x", GOAL_VECTOR.x);
		hash.Add("y", GOAL_VECTOR.y);
		// The move lasts 1.2 s and eases in with a back motion, in local coordinates.
		hash.Add("time", 1.2f);
		hash.Add("easetype", iTween.EaseType.easeInBack);
		hash.Add("islocal", true);
		iTween.MoveTo(effect, hash);
		effect.particleSystem.Play();
	}

	private void Update () {
		// Checked every frame; the object is removed once the particle system has no live
		// particles.
		if (!effect.particleSystem.IsAlive()) {
			Destroy(gameObject);
		}
	}
}
