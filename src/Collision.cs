/*
 * Stops the player's NavMeshAgent when something tagged Player hits this object's collider.
 */
using UnityEngine;

public class Collision : MonoBehaviour {

	private NavMeshAgent agent;
	private GameObject mainCharacter;
	private string hitObject;

	// Use this for initialization
	void Start () {
		mainCharacter = GameObject.FindGameObjectWithTag ("Player");
		agent = mainCharacter.GetComponent<NavMeshAgent> ();
	}
	
	/// <summary>
	/// The parameter type is fully qualified because this class is itself named Collision.
	/// </summary>
	void OnCollisionEnter (UnityEngine.Collision hit) {
		hitObject = hit.gameObject.tag;
		Debug.Log ("Collider: " + hitObject);

		if (hitObject == "Player") 
		{
			agent.Stop(true);
		}
	}
}
