/*
 * Moves this agent to clicked points while animating the Player-tagged character: Idle or walking
 * depends on the remaining distance, and turn clips play when the forward direction rotates
 * between frames.
 */
using UnityEngine;

public class NavMovement : MonoBehaviour {
	
	private NavMeshAgent agent;
	private GameObject mainCharacter;
	
	private Vector3 oldFwd;
	
	private bool turnRight;
	private bool turnLeft;
	
	private float minAngle = 0.01f;

	void Start () {
		agent = GetComponent<NavMeshAgent>();
		mainCharacter = GameObject.FindGameObjectWithTag("Player");

	}

	void Update ()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100))
				{
				agent.SetDestination(hit.point);
				}
		}

		if(agent.remainingDistance <= agent.stoppingDistance +0.1f)
		{
			mainCharacter.animation.CrossFade("Idle");
		}
		else
		{
			mainCharacter.animation.CrossFade("walking");
		}

		Vector3 newFwd = mainCharacter.transform.forward;
		// For a right turn by angle θ, Cross(new, old).y equals −sin θ, so a negative y means
		// right and a positive y means left.
		Vector3 cr = Vector3.Cross(newFwd, oldFwd);
		oldFwd = newFwd;
		
		// Mathf.Sin takes radians, so only turns above about 0.57 degrees per frame count.
		float s = Mathf.Sin(minAngle);

		turnRight = (cr.y < -s);
		turnLeft = (cr.y > s);

		
		Debug.Log ("turnRight " + turnRight);

		if(turnRight) 
		{
			mainCharacter.animation.CrossFade("right_turn");
			turnRight = false;
		}
		if(turnLeft) 
		{
			mainCharacter.animation.CrossFade("left_turn");
			turnLeft = false;
		}
	}
}
