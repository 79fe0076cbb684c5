/*
 * Tracks a regular enemy's health. Attack colliders call TakeDamage, which lowers health, updates
 * the slider and spills blood. At zero or below, Death marks the enemy dead, adds scoreValue to
 * the score, calls the parent PhaseSwitch's SubCounter and destroys the object after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealth : MonoBehaviour
{
	public int currentHealth;
	public Slider enemyHealthSlider;
	CapsuleCollider capsuleCollider;
	
	bool isDead;

	public GameObject enemyCharacter;
	public GameObject aiComponent;
	public BloodManager bloodManager;
	public PhaseSwitch phaseSwitch;

	public int scoreValue = 10;
	public int startingHealth = 100;
	
	void Start ()
	{
		capsuleCollider = GetComponent <CapsuleCollider> ();
		currentHealth = startingHealth;
		enemyCharacter = gameObject;
		bloodManager = enemyCharacter.GetComponent<BloodManager>();
		phaseSwitch = GetComponentInParent<PhaseSwitch>();
	}


	void Update ()
	{
		if(PlayerHealth.isDead == true && !isDead)
			{
			aiComponent.SetActive(false);
			enemyCharacter.animation.CrossFade("Idle");
			}
	}

	
	public void TakeDamage (int amount)
	{
		// Once isDead is set, further hits return early, so score and SubCounter run exactly once
		// for each enemy.
		if(isDead)
			return;
		
		currentHealth -= amount;
		enemyHealthSlider.value = currentHealth;
		bloodManager.SpillBlood();

		if(currentHealth <= 0)
			{
			Death ();

			Debug.Log ("This enemy is dead");
			}
	}
	
	
	void Death ()
	{
		isDead = true;

		StartSinking ();

		aiComponent.SetActive(false);
		enemyCharacter.animation.CrossFade("Death");
		capsuleCollider.isTrigger = true;
		
	}
	
	
	public void StartSinking ()
	{
		ScoreManager.score += scoreValue;
		phaseSwitch.SubCounter();
		Destroy (gameObject, 4f);
	}
}
