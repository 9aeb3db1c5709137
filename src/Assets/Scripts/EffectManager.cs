using UnityEngine;

/// <summary>
/// エフェクトを管理するクラス
/// </summary>
public class EffectManager : MonoBehaviour {
	/// <summary>
	/// 消えるまでの時間
	/// </summary>
	public float vanishTime;

	/// <summary>
	/// Destruction is scheduled once, vanishTime seconds after Start. With 0, the object goes after
	/// the current frame.
	/// </summary>
	void Start () {
		Destroy(this.gameObject,vanishTime);
	}
}
