/*
 * When a Player enters this trigger, a win sequence starts, and the isComplete flag keeps it from
 * starting twice. After three seconds the sequence loads MainMenu and resets the shared timer,
 * flag and kill counter.
 */
using UnityEngine;
using System.Collections;

public class EndGame : MonoBehaviour {

	void OnTriggerEnter (Collider Character)
	{
		if (Character.gameObject.tag == "Player" && !characterMovement.isComplete)
			StartCoroutine(WinAnimation()); 
	}
	IEnumerator WinAnimation ()
	{
		characterMovement.isComplete = true;
		yield return new WaitForSeconds(3);

		Application.LoadLevel ("MainMenu");
		characterMovement.timer = 2f;
		characterMovement.isComplete = false;
		GUIControl.killCounter = 1;
	}
}
