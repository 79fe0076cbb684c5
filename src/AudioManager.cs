/*
 * Plays two splash sounds from the scene's start: splash01 in the 0.5 to 1 second window and
 * splash02 in the 3 to 3.5 second window, each only if the source is idle.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public AudioClip splash01;
	public AudioClip splash02;
	AudioSource sceneAudio;
	float timer;

	// Use this for initialization
	void Start () {
		sceneAudio = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer >= 0.5f && timer <= 1.0f)
		{
			if(!sceneAudio.isPlaying)
			{
				sceneAudio.clip = splash01;
				sceneAudio.Play();
			}
		}

		if (timer >= 3f && timer <= 3.5f)
		{
			if(!sceneAudio.isPlaying)
			{
				sceneAudio.clip = splash02;
				sceneAudio.Play();
			}
		}
	}
}
