/*
 * Pauses by setting Time.timeScale to zero and swapping the pause button for the pause canvas.
 * Continuing or leaving the scene sets the time scale back to one.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour 
{
	public GameObject canvasPause,canvasButton;
	// Use this for initialization
	void Start () 
	{
		canvasPause.SetActive (false);
		canvasButton.SetActive (true);
	}

	public void SetPause()
	{
		canvasPause.SetActive (true);
		canvasButton.SetActive (false);
		Time.timeScale = 0f;
	}

	public void SetContinue()
	{
		canvasPause.SetActive (false);
		canvasButton.SetActive (true);
		Time.timeScale = 1f;
	}

	public void SetRestart()
	{
		Application.LoadLevel ("LoadingScene");
		// The time scale persists across scene loads, so it is restored here.
		Time.timeScale = 1f;
	}

	public void SetReturn()
	{
		Application.LoadLevel ("MainMenu");
		Time.timeScale = 1f;
	}
	
}
