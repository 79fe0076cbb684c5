/*
 * The same click-to-move loop with unarmed clips. A click on an Enemy crossfades Idle instead of
 * moving, and any other hit within 100 units becomes the destination. ActionIdle or Run, plus the
 * footsteps, follow arrival on each frame.
 */
using UnityEngine;

public class CharacterMovementPassive : MonoBehaviour {
	
	private NavMeshAgent agent;
	private GameObject mainCharacter;
	
	public AudioClip stepsRunning;
	
	void Start () {
		mainCharacter = gameObject;
		agent = mainCharacter.GetComponent<NavMeshAgent>();
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100))
			{
				
				if(hit.transform.gameObject.tag.Equals("Enemy"))
				{
					mainCharacter.animation.CrossFade("Idle");
				}
				else
				{agent.SetDestination(hit.point);}
			}
		}
		
		if(agent.remainingDistance <= agent.stoppingDistance +0.1f)
		{
			mainCharacter.animation.CrossFade("ActionIdle");
			audio.Stop();
		}
		else
		{
			mainCharacter.animation.CrossFade("Run");
			// The clip only restarts when the source is silent, so running does not restart the
			// footsteps on every frame.
			if (!audio.isPlaying)
			{
				audio.clip = stepsRunning;
				audio.Play();
			}
		}
		
	}
}
