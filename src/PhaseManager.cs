using UnityEngine;

public class PhaseManager : MonoBehaviour {

	/// <summary>
	/// Phases cleared in this level; SceneInit resets it on load.
	/// </summary>
	public static int phaseCounter;
}
