/*
 * Holds the player's health. TakeDamage crossfades Hit, plays the hurt sound, lowers health and
 * updates the slider. The first drop to zero or below runs Death, which sets the static isDead
 * flag that enemies poll and disables MarcusMovement.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour
{
	public int currentHealth;
	public Slider healthSlider;
	public AudioClip deathClip;
	public GameObject marcusCharacter;

	private MarcusMovement marcusMovement;
	private AudioSource playerAudio;
	
	/// <summary>
	/// This is static, so it keeps its value across scene loads until something assigns it again.
	/// </summary>
	public static bool isDead;
	bool damaged;
	public int startingHealth = 100;
	

	void Awake ()
	{
		playerAudio = GetComponent <AudioSource> ();
		marcusMovement = GetComponent<MarcusMovement>();
		marcusCharacter = gameObject;
		currentHealth = startingHealth;
	}


	void Update ()
	{
		if(damaged)
			{
			Debug.Log ("Player Damaged");
			}
		
		damaged = false;
	}
	
	
	public void TakeDamage (int amount)
	{
		damaged = true;
		marcusCharacter.animation.CrossFade("Hit");
		currentHealth -= amount;
		
		healthSlider.value = currentHealth;
		playerAudio.Play ();
		
		if(currentHealth <= 0 && !isDead)
			{
			Death ();
			}
	}

	public void RestoreHealth ()
	{
		currentHealth = 100;
		healthSlider.value = currentHealth;
	}
		
	
	void Death ()
	{
		isDead = true;
		playerAudio.clip = deathClip;
		playerAudio.Play ();
		marcusCharacter.animation.CrossFade("Dying");
		marcusMovement.enabled = false;
	}
}
