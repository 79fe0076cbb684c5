/*
 * Click-to-move for the armed character. A left click whose ray hits within 100 units sets the
 * agent's destination, unless it hits an Enemy, which only crossfades Run. On each frame,
 * WeaponIdle or WeaponRun and the footstep loop follow whether the agent has arrived.
 */
using UnityEngine;

public class CharacterMovement : MonoBehaviour {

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
						mainCharacter.animation.CrossFade("Run");
					}
				else
					{agent.SetDestination(hit.point);}
			}
		}

		// The 0.1 margin counts the agent as arrived once it is within a tenth of a unit past its
		// stopping distance.
		if(agent.remainingDistance <= agent.stoppingDistance +0.1f)
				{
				mainCharacter.animation.CrossFade("WeaponIdle");
				audio.Stop();
				}
			else
				{
				mainCharacter.animation.CrossFade("WeaponRun");
				if (!audio.isPlaying)
					{
					audio.clip = stepsRunning;
					audio.Play();
					}
				}

	}
}
