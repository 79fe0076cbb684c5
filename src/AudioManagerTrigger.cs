/*
 * Switches the camera music to the boss track when the player enters this trigger.
 */
using UnityEngine;

public class AudioManagerTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			AudioManagerCamera.isBossRoom = true;
		}
	}
}
