/*
 * Gives hit feedback for an enemy: it plays one of two grunts, picked at random, on a child
 * AudioSource and starts the blood particle burst.
 */
using UnityEngine;

public class BloodManager : MonoBehaviour {

	public AudioClip zombieGruntA;
	public AudioClip zombieGruntB;
	private AudioSource zombieAudio;

	public GameObject bloodSplatter;

	private int rndNumber;

	void Start () {
	zombieAudio = GetComponentInChildren<AudioSource>();
	}

	public void SpillBlood () {
		// The int overload excludes 10, so 0–4 picks grunt A and 5–9 grunt B, which gives each an
		// even chance.
		rndNumber = Random.Range(0, 10);
		if (rndNumber < 5) {
			zombieAudio.clip = zombieGruntA;
		}
		if (rndNumber > 4) {
			zombieAudio.clip = zombieGruntB;
		}
		zombieAudio.Play();
		bloodSplatter.particleSystem.Play();
		}
	
}
