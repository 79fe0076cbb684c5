using UnityEngine;

public class AudioManagerCamera : MonoBehaviour 
{
	public static bool isBossRoom = false;
	public AudioClip calmMusic;
	public AudioClip actionMusic;

	// Use this for initialization
	void Start () {
		audio.clip = calmMusic;
		audio.Play ();
	}
	
	// Update is called once per frame
	void Update () {
		// Picks the clip from the static boss flag and restarts playback whenever it has stopped.
		if(isBossRoom)
		{
			audio.clip = actionMusic;
			if(!audio.isPlaying)
			{
				audio.Play();
			}
		}
		else
		{
			audio.clip = calmMusic;
			if(!audio.isPlaying)
			{
				audio.Play();
			}
		}
	}
}
