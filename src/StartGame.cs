/*
 * Loads the scene whose name is passed in by the caller.
 */
using UnityEngine;

public class StartGame : MonoBehaviour 
{
	public void ChangeToScene (string sceneToChangeTo)
	{
		Application.LoadLevel(sceneToChangeTo);
	}
}
