/*
 * Pushes nearby rigidbodies outward every frame for a short burst, then hides positionObject.
 */
using UnityEngine;

public class BoardForce : MonoBehaviour {

	public float radius = 5.0f;
	public float power = 10.0f;
	public GameObject positionObject;
	
	private Vector3 explosionPos;
	private Collider[] colliders;
	private float timer;

	// Use this for initialization
	void Start () {
		timer = 0.3f;
		explosionPos = transform.position;
		// Colliders are gathered once, so bodies arriving after Start are never pushed.
		colliders = Physics.OverlapSphere(explosionPos, radius);
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		foreach (Collider hit in colliders) {
			if (hit && hit.rigidbody)
				hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 25.0F);
		}		

		if(timer <= 0)
		{
			positionObject.SetActive(false);
		}
	}
}
