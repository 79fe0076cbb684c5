/*
 * Touch button that opens ControlTest. A touch starting on this collider reveals the BackNG
 * backdrop, lifting it there loads the scene, and a touch ray that hits any other collider hides
 * the backdrop.
 */
using UnityEngine;

public class NewGame : MonoBehaviour {

	GameObject ngBg;
	void Start () 
	{
		ngBg = GameObject.FindGameObjectWithTag("BackNG");
		ngBg.SetActive(false);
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
						ngBg.SetActive(true);
						break;
						
					case TouchPhase.Ended:  
						Application.LoadLevel ("ControlTest");
						ngBg.SetActive(false);
						break;
					}
				} 
				else 
				{
					ngBg.SetActive(false);
				}		
			}		
		}
	}
}
