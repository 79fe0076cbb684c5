/*
 * Handles hits by the basic sword collider. On contact with an Enemy, Boss or Box, it fetches that
 * object's health script, applies aDamage, shows the particle effect and plays the hit sound.
 * Enemy and Boss contacts increase the static damageCounter, which MarcusMovement's reset zeroes,
 * so only the first such contact per swing deals damage.
 */
using UnityEngine;

public class PlayerAttacking : MonoBehaviour {

	GameObject enemyHit;
	public EnemyHealth enemyHealth;
	public BossHealth bossHealth;
	public CrateHealth crateHealth;
	/// <summary>
	/// For example, a swing touching two enemies counts 1 and then 2, so only the first enemy takes
	/// damage; Box hits do not count.
	/// </summary>
	public static int damageCounter = 0;
	public GameObject particleEffect;

	public AudioClip skillASound;
	AudioSource skillAudio;

	public int aDamage = 25;
	
	void Start () {
		skillAudio = GetComponent<AudioSource>();
	}

	void OnCollisionEnter (UnityEngine.Collision col)
	{	
		enemyHit = col.gameObject;
		if(enemyHit.tag == "Enemy")
			{
			enemyHealth = enemyHit.GetComponent<EnemyHealth>();
			damageCounter++;
			Attack ();
			}
		if(enemyHit.tag == "Boss")
			{
			bossHealth = enemyHit.GetComponent<BossHealth>();
			damageCounter++;
			AttackBoss ();
			}
		if(enemyHit.tag == "Box")
			{
			crateHealth = enemyHit.GetComponent<CrateHealth>();
			AttackBox ();
			}
	}


	void Attack ()
	{
		if(enemyHealth.currentHealth >0 && damageCounter == 1)
		{
			enemyHealth.TakeDamage(aDamage);
			particleEffect.SetActive(true);
			skillAudio.clip = skillASound;
			skillAudio.Play();
		}
	}
	void AttackBoss ()
	{
		if(bossHealth.currentHealth >0 && damageCounter == 1)
		{
			bossHealth.TakeDamage(aDamage);
			particleEffect.SetActive(true);
			skillAudio.clip = skillASound;
			skillAudio.Play();
		}
	}

	void AttackBox ()
	{
		if(crateHealth.currentHealth >0)
		{
			crateHealth.TakeDamage(aDamage);
			particleEffect.SetActive(true);
			skillAudio.clip = skillASound;
			skillAudio.Play();
		}
	}
}
