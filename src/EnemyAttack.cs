/*
 * When this collider touches the Player-tagged object, it deals attackDamage to that object's
 * PlayerHealth, but only while that health is above zero.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {
	
	public int attackDamage = 10;
	public GameObject mainCharacter;
	public PlayerHealth playerHealth;

	void Start () {
		mainCharacter = GameObject.FindGameObjectWithTag("Player");
		playerHealth = mainCharacter.GetComponent<PlayerHealth>();
	}

	void OnCollisionEnter (UnityEngine.Collision col)
	{
		if(col.gameObject.tag == "Player")
			{Attack();}
	}
		
	
	void Attack ()
	{
		if(playerHealth.currentHealth >0)
			{
				playerHealth.TakeDamage(attackDamage);
			}
		}
}
