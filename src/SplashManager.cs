/*
 * Shows the name canvas for three seconds, then the logo canvas, and loads LogoScene after six
 * seconds.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour {

	public GameObject canvasName, canvasLogo;
	private float timeCounter;

	// Use this for initialization
	void Start () 
	{
		canvasLogo.SetActive (false);
		canvasName.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		timeCounter += Time.deltaTime;
		Debug.Log ("Time: " + timeCounter);
		if (timeCounter < 3f)
		{
			canvasName.SetActive(true);
		}
		// At exactly 3 seconds neither branch runs, so the canvases stay as they were.
		if (timeCounter > 3f) 
		{
			canvasName.SetActive (false);
			canvasLogo.SetActive (true);
		}

		if (timeCounter > 6f) 
		{
			Application.LoadLevel ("LogoScene");
		}
	}
}
