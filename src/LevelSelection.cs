/*
 * Touch button for the menu. A touch beginning on this collider shows the BackLS backdrop, and
 * ending on it loads ControlTest. A touch whose ray hits another collider within 1000 units hides
 * the backdrop again.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	GameObject lsBg;
	void Start () 
	{
		lsBg = GameObject.FindGameObjectWithTag("BackLS");
		lsBg.SetActive(false);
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
						lsBg.SetActive(true);
						break;
						
					case TouchPhase.Ended:  
						Application.LoadLevel ("ControlTest");
						lsBg.SetActive(false);
						break;
					}
				} 
				else 
				{
					lsBg.SetActive(false);
				}		
			}		
		}
	}
}
