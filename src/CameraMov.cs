/*
 * Follows whichever hero CharacterManager marks as selected, keeping the camera at a fixed height
 * and offset.
 */
using UnityEngine;

public class CameraMov : MonoBehaviour {

	public Transform target;
	public GameObject charA;
	public GameObject charB;
	public GameObject charC;

	// Use this for initialization
	void Start () {
		// If no flag is set, target keeps its Inspector value.
		if(CharacterManager.charA)
		{
			target = charA.transform;
		}
		else if(CharacterManager.charB)
		{
			target = charB.transform;
		}
		else if(CharacterManager.charC)
		{
			target = charC.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Offset is +2 on x and +3 on z at height 6; rotation is untouched.
		transform.position = new Vector3 (target.position.x + 2, 6, target.position.z + 3);
	}
}
