/*
 * Deals aDamage, 30 by default, to any Enemy, Boss or Box this wave collider touches while that
 * target still has health, then shows the particle effect and plays the wave sound. There is no
 * per-swing counter, so each separate contact while the collider is enabled deals damage.
 */
using UnityEngine;

public class SkillBAttack : MonoBehaviour {

	GameObject enemyHit;
	public EnemyHealth enemyHealth;
	public BossHealth bossHealth;
	public CrateHealth crateHealth;
	public GameObject particleEffect;

	public int aDamage = 30;

	public AudioClip waveSkill;
	AudioSource skillAudio;
	
	void Start () {
		skillAudio = GetComponent<AudioSource>();
	}
	
	void OnCollisionEnter (UnityEngine.Collision col)
	{	
		enemyHit = col.gameObject;
		if(enemyHit.tag == "Enemy")
		{
			enemyHealth = enemyHit.GetComponent<EnemyHealth>();
			Attack ();
		}
		if(enemyHit.tag == "Boss")
		{
			bossHealth = enemyHit.GetComponent<BossHealth>();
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
		// A target at zero health or below gets no damage, no effect and no sound.
		if(enemyHealth.currentHealth >0)
		{
			enemyHealth.TakeDamage(aDamage);
			particleEffect.SetActive(true);
			skillAudio.clip = waveSkill;
			skillAudio.Play();
		}
	}
	void AttackBoss ()
	{
		if(bossHealth.currentHealth >0)
		{
			bossHealth.TakeDamage(aDamage);
			particleEffect.SetActive(true);
			skillAudio.clip = waveSkill;
			skillAudio.Play();
		}
	}

	void AttackBox ()
	{
		if(crateHealth.currentHealth >0)
		{
			crateHealth.TakeDamage(aDamage);
			particleEffect.SetActive(true);
			skillAudio.clip = waveSkill;
			skillAudio.Play();
		}
	}
}
