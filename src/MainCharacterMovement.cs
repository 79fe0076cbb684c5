/*
 * Moves the agent to wherever a left click's ray hits within 100 units. Start first sets idle and
 * run to loop and the sword attack to play once.
 */
using UnityEngine;

public class MainCharacterMovement : MonoBehaviour {

	private NavMeshAgent agent;
	public GameObject mainCharacter;

	// Use this for initialization
	void Start () {
		mainCharacter = gameObject;
		agent = mainCharacter.GetComponent<NavMeshAgent>();
		mainCharacter.animation["WeaponIdle"].wrapMode = WrapMode.Loop;
		mainCharacter.animation["WeaponRun"].wrapMode = WrapMode.Loop;
		mainCharacter.animation["SwordAttack"].wrapMode = WrapMode.Once;
		// Putting the attack on layer 1 gives it precedence over the layer-0 idle and run loops.
		mainCharacter.animation["SwordAttack"].layer = 1;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100)){
				agent.SetDestination(hit.point);
			}
		}
		}
		
	
}
