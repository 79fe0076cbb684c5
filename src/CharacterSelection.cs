/*
 * Menu button driven by touch. A touch that begins on this object's collider shows the BackCS
 * backdrop, and one that ends on it loads the ControlTest scene. A touch whose ray hits any other
 * collider within 1000 units hides the backdrop.
 */
using UnityEngine;

public class CharacterSelection : MonoBehaviour 
{
	GameObject csBg;
	void Start () 
	{
		csBg = GameObject.FindGameObjectWithTag("BackCS");
		csBg.SetActive(false);
	}

	void Update ()
	{
		for (int i = 0; i < Input.touches.Length; i++) 
		{				
			RaycastHit hit;
			Touch touch = Input.touches [i];
			Ray ray  = Camera.main.ScreenPointToRay(touch.position);
			
			if (Physics.Raycast(ray, out hit, 1000)){                               
				if (hit.collider.gameObject == this.gameObject) 
				{
					switch(touch.phase)
					{
					case TouchPhase.Began:
						csBg.SetActive(true);
						break;
						
					case TouchPhase.Ended:  
						Application.LoadLevel ("ControlTest");
						csBg.SetActive(false);
						break;
					}
				} 
				else 
				{
					csBg.SetActive(false);
				}		
			}		
		}
	}
}
