using UnityEngine;

public class PhaseSwitch : MonoBehaviour {

	/// <summary>
	/// The enemies of this phase still alive, set in the Inspector.
	/// </summary>
	public int enemyCounter;

	public void SubCounter ()
	{
		enemyCounter--;
		// The last enemy of the phase moves the phase counter on by one.
		if(enemyCounter == 0)
		{
			PhaseManager.phaseCounter++;
		}
	}
}
