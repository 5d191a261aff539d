using UnityEngine;

/// <summary>
/// Base of the enemies. Its fields are set in the inspector; each enemy brings its own behaviour.
/// </summary>
public abstract class EnemyMng : MonoBehaviour {
	public AudioClip grung;
	public AudioClip hitSound;
	public GameObject dieParticle;
	public Transform bodyTrans;
	public Transform myTrans;
	public float runSpeed;
	protected Transform playerTrans;

	protected abstract void OnEnable();
	protected abstract void AttackAction();
	public abstract void HitAction(int dam, bool playerDam);
	protected abstract void FixedUpdate();
}
