using UnityEngine;

public class LoadingManager : MonoBehaviour {

	float loadingTimer;
	
	// Update is called once per frame
	void Update () 
	{
		loadingTimer += Time.deltaTime;
		// After five seconds this loads lvlLoad, which is set in the Inspector.
		if(loadingTimer > 5f)
		{
			Application.LoadLevel(lvlLoad);
		}
	}
	public string lvlLoad;
}
