using UnityEngine;

public class MC_AutoRotate : MonoBehaviour
{
	public Vector3 rotation;
	
	// Update is called once per frame
	void Update ()
    {
        // Rotation is degrees per second, and scaling by deltaTime keeps speed frame-rate
        // independent.
        transform.Rotate(rotation * Time.deltaTime);
	}
}
