using UnityEngine;

/// <summary>
/// Start assigns the song to this AudioSource, so the component is required.
/// </summary>
[RequireComponent (typeof (AudioSource))]

public class characterMovement : MonoBehaviour 
{
	public float speed;			// The speed that the player will be moving.
	public static GameObject mainCharacter;
	public static bool isComplete = false;
	/// <summary>
	/// Start delay in seconds, shared by every instance; movement and the Run animation wait until
	/// it reaches zero. Start sets it again, as statics outlive a reload of the level.
	/// </summary>
	public static float timer = 2;

	// Use this for initialization
	void Start () 
	{
		mainCharacter = GameObject.FindGameObjectWithTag ("Player");
		timer = 2;
		isComplete = false;
		audio.clip = mainSong;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isComplete) 
		{
				timer -= Time.deltaTime;
				CharacterController controller = GetComponent<CharacterController>();

				// While the character sits at its start point the song is held stopped, then
				// played once the delay runs out.
				if (controller.transform.position == new Vector3(0.8f,1.05f,0))
				{
					audio.Stop ();
					if (timer <= 0)
					{
						audio.Play();
					}
				}

				if (controller.isGrounded) 
				{
					isJumping = false;
					// Direction and speed are set only on the ground, so a jump keeps the velocity
					// it had at take-off.
					moveDirection = new Vector3(1, 0, 0);
				
					moveDirection = transform.TransformDirection(moveDirection);
					moveDirection *= speed;
				
					if (Input.touchCount > 0)
					{
						if (Input.GetTouch(0).phase == TouchPhase.Began)
						{
							moveDirection.y = jumpSpeed;
							isJumping = true;
						}
					}
				}
				// With jumpSpeed 8 and gravity 20, a jump peaks after 8 / 20 = 0.4 seconds.
				moveDirection.y -= gravity * Time.deltaTime;

				if (timer <= 0)
				{
					controller.Move(moveDirection * Time.deltaTime);
					
					if( !isJumping )
					{
						mainCharacter.animation.CrossFade( "Run" );
					}
				}
		}
	}

	public AudioClip mainSong;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	private Vector3 moveDirection = Vector3.zero;
	private bool isJumping = false;
}
