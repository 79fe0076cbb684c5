using UnityEngine;
using UnityEngine.UI;

public class LogoScene : MonoBehaviour {

	public Image logo;
	public Text text;

	float timer;
	bool logoFading, textFading;	// Each fade is started once, so it runs its full second.

	// Use this for initialization
	void Start () {
		// A zero duration hides both at once; they fade in over one second at 3 s and 5 s.
		logo.CrossFadeAlpha (0.0f, 0.0f, false);
		text.CrossFadeAlpha (0.0f, 0.0f, false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		timer += Time.deltaTime;
		if (timer >= 3 && !logoFading) {
			logoFading = true;
			logo.CrossFadeAlpha (1.0f, 1f, false);
		}

		if (timer >= 5 && !textFading) {
			textFading = true;
			text.CrossFadeAlpha (1.0f, 1f, false);
		}

		// A click skips to the main menu at any time.
		if (Input.GetMouseButtonDown (0))
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
