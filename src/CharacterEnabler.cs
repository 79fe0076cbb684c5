/*
 * Activates one of three character objects according to which CharacterManager flag is set,
 * checking A, B and C in that order; if no flag is set, nothing is changed.
 */
using UnityEngine;

public class CharacterEnabler : MonoBehaviour {

	public GameObject charA;
	public GameObject charB;
	public GameObject charC;


	void Start () {
	
		if(CharacterManager.charA)
		{
			charA.SetActive(true);
			charB.SetActive(false);
			charC.SetActive(false);
		}

		else if(CharacterManager.charB)
		{
			charA.SetActive(false);
			charB.SetActive(true);
			charC.SetActive(false);
		}

		else if(CharacterManager.charC)
		{
			charA.SetActive(false);
			charB.SetActive(false);
			charC.SetActive(true);
		}
	}

}
