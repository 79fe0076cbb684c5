using UnityEngine;

public class CrateHealth : MonoBehaviour {

	public int scoreValue = 2;
	public int startingHealth = 5;
	/// <summary>
	/// Start overwrites any Inspector value with startingHealth.
	/// </summary>
	public int currentHealth;
	private bool isDead;
	public GameObject crate;
	public GameObject boards;
	public GameObject container;
	
	AudioSource crateAudio;
	public AudioClip smashCrate;
	
	// Use this for initialization
	void Start () {
		currentHealth = startingHealth;
		crateAudio = GetComponent<AudioSource>();
		crate.SetActive (true);
		boards.SetActive (false);
	}
	
	/// <summary>
	/// With the default 5 health, five hits of 1 break the crate; later hits are ignored.
	/// </summary>
	public void TakeDamage (int amount)
	{
		Debug.Log ("Damage received");
		//Do not damage the crate if it's already destroyed.
		if(isDead)
		{
			return;
		}
		
		//Reduce the current health by the damage amount.
		currentHealth -= amount;
		
		//if the current health is less than or equal to zero...
		if(currentHealth <= 0)
		{
			//... the crate is destroyed.
			Death ();
		}
		
	}
	
	void Death ()
	{
		isDead = true;
		
		StartSinking();
		crate.renderer.enabled = false;
		crateAudio.clip = smashCrate;
		crateAudio.Play ();
		boards.SetActive (true);
	}
	
	/// <summary>
	/// Adds scoreValue (2 by default) and removes the container after 4 seconds, leaving time for
	/// the sound and boards.
	/// </summary>
	public void StartSinking ()
	{
		ScoreManager.score += scoreValue;
		Destroy (container, 4f);
	}
}
