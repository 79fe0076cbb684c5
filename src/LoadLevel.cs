/*
 * Public method, suitable for a UI event, that loads the scene named DemoStore.
 */
using UnityEngine;

public class LoadLevel : MonoBehaviour {

	public void LoadScene()
    {
        Application.LoadLevel("DemoStore");
    }

}
