/*
 * Shows the game-over canvas two seconds after the player dies, and offers a restart or a return
 * to the main menu.
 */
using UnityEngine;

public class GameOver : MonoBehaviour 
{
	public GameObject pauseButtonCanvas;
	public GameObject gameoverCanvas;
	private float timer;

	// Use this for initialization
	void Start () 
	{
		gameoverCanvas.SetActive (false);
		timer = 0f;
	}

	// Update is called once per frame
	void Update () 
	{
		if (PlayerHealth.isDead) 
		{
			timer += Time.deltaTime;
			if(timer > 2f)
			{
				// Runs every frame once past two seconds, activating the same canvases again.
				SetGameOver();
			}
		}
	}

	public void SetGameOver()
	{
		pauseButtonCanvas.SetActive (false);
		gameoverCanvas.SetActive (true);
	}

	public void GORestart()
	{
		Application.LoadLevel ("LoadingScene");
	}

	public void GOReturn()
	{
		Application.LoadLevel ("MainMenu");
	}
}
