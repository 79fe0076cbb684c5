/*
 * Alternates the Player-tagged menu character between walking and idle. A countdown starts at 7
 * seconds, and each switch crossfades the other clip and draws a new whole-second duration.
 */
using UnityEngine;

public class MenuAnimation : MonoBehaviour {
	
	public static GameObject mainCharacter;
	private float timerAnimation = 7;
	public bool switchAnimation;
	
	private int animationStatus = 1;

	void Start () {
		mainCharacter = GameObject.FindGameObjectWithTag("Player");
	}

	void Update ()
	{
	timerAnimation -= Time.deltaTime;

		if(timerAnimation <= 0 ) {switchAnimation = true;}

		if(switchAnimation)
			{
			if(animationStatus == 1)
				{
				mainCharacter.animation.CrossFade("walking");
				animationStatus = 2;
				// Random.Range with ints excludes the maximum, so walking lasts 3 to 7 seconds and
				// idle lasts 6 to 9.
				timerAnimation = Random.Range(3, 8);
				switchAnimation = false;
				}

			else
				{
				mainCharacter.animation.CrossFade("Idle");
				animationStatus = 1;
				timerAnimation = Random.Range(6, 10);
				switchAnimation = false;
				}
			}
	}

}
