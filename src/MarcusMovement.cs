/*
 * Drives the playable character. A left click on an Enemy, Boss or Box starts the attack chosen by
 * attackSelection if the target is in range and, for skills, mana suffices. A click on Floor moves
 * the agent when canMove allows it. Each attack turns toward the target, plays its clip and
 * enables its collider after a delay in a coroutine, and WaitTime undoes all of this 1.5 seconds
 * later.
 */
using UnityEngine;
using System.Collections;

public class MarcusMovement : MonoBehaviour {

	private NavMeshAgent agent;
	public GameObject mainCharacter;
	public GameObject swordCollider;
	public GameObject skillBCollider;
	public GameObject skillCCollider;
	private float distanceToEnemy;
	public bool isAttacking;
	public bool canMove = true;


	public AudioClip stepsRunning;
	public AudioClip swordSlash01;
	private AudioSource marcusAudio;

	public GameObject particleEffect;
	public GameObject particleEffect02;
	public GameObject particleEffect03;

	private Vector3 swdColliderLocalPosition;
	private Quaternion swdColliderLocalRotation;

	/// <summary>
	/// This is static, so it is shared by every instance; Start resets it to 1, and the values 1, 2
	/// and 3 select the basic attack and the two skills.
	/// </summary>
	public static int attackSelection;

	public PlayerMana playerMana;

	/// <summary>
	/// Attack 2 spends manaCostA and attack 3 spends manaCostB, while each basic attack gains
	/// manaQty.
	/// </summary>
	public int manaCostA = 25;
	public int manaCostB = 35;
	public int manaQty = 10;

	void Start () {
		playerMana = GetComponent<PlayerMana>();
		mainCharacter = gameObject;
		swordCollider.collider.enabled = false;
		skillBCollider.collider.enabled = false;
		skillCCollider.collider.enabled = false;
		particleEffect.SetActive(false);
		particleEffect02.SetActive(false);
		particleEffect03.SetActive(false);
		agent = mainCharacter.GetComponent<NavMeshAgent>();
		marcusAudio = GetComponent<AudioSource>();
		// The sword collider's local pose is saved here so WaitTime can put it back after each
		// attack.
		swdColliderLocalPosition = swordCollider.transform.localPosition;
		swdColliderLocalRotation = swordCollider.transform.localRotation;
		attackSelection = 1;
		// Attacks on layer 1 and Hit on layer 2 take precedence over the layer-0 idle and run
		// loops.
		mainCharacter.animation["SwordAttack"].layer = 1;
		mainCharacter.animation["SwordAttack02"].layer = 1;
		mainCharacter.animation["SwordAttack03"].layer = 1;
		mainCharacter.animation["Hit"].layer = 2;
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100)){

				// A click on a target while an attack runs is ignored, so the attack keeps its window.
				if(	!isAttacking && (hit.transform.gameObject.tag.Equals("Enemy")||
				   hit.transform.gameObject.tag.Equals("Boss")||
				   hit.transform.gameObject.tag.Equals("Box")))
					{

					// Distance is measured between transform positions; for example, a target 3
					// units away allows attacks 2 and 3 but not the basic attack, which needs less
					// than 2.5.
					distanceToEnemy = Vector3.Distance(mainCharacter.transform.position, hit.transform.position);

					if(attackSelection == 1 &&
					   distanceToEnemy < 2.5)
						{
						isAttacking = true;
						canMove = false;
						Rotating(hit);
						mainCharacter.animation.CrossFade("SwordAttack");
						playerMana.AddMana(manaQty);
						StartCoroutine (SkillA());
						StartCoroutine (WaitTime());
					}
					// The mana check is stricter than the cost: with exactly 35 mana this skill is
					// refused even though it spends only 25.
					if(attackSelection == 2 &&
					   distanceToEnemy <3.5 && playerMana.currentMana>35)
						{
						isAttacking = true;
						canMove = false;
						Rotating (hit);
						mainCharacter.animation.CrossFade("SwordAttack03");
						playerMana.RemoveMana(manaCostA);
						StartCoroutine (SkillB());
						// Stopping the audio here cuts the footstep loop, because the movement
						// branch below is skipped while an attack runs.
						marcusAudio.Stop();
						StartCoroutine (WaitTime());
					}
					// This needs more than 50 mana and spends manaCostB, 35 by default, so for
					// example 60 mana leaves 25.
					if(attackSelection == 3 &&
					   distanceToEnemy < 3.5 && playerMana.currentMana>50)
						{
						isAttacking = true;
						canMove = false;
						Rotating (hit);
						mainCharacter.animation.CrossFade("SwordAttack02");
						playerMana.RemoveMana(manaCostB);
						StartCoroutine (SkillC());
						StartCoroutine (WaitTime());
					}
					
				}
				else if(canMove && hit.transform.gameObject.tag.Equals("Floor"))
				{
					agent.SetDestination(hit.point);
				}
			}
		}
			
		
		
		// Movement animation and footsteps follow the agent only when no attack runs, so CrossFade
		// does not replace the attack clip.
		if (!isAttacking)
			{
				if(agent.remainingDistance <= agent.stoppingDistance +0.1f)
				{
				mainCharacter.animation.CrossFade("WeaponIdle");
				marcusAudio.Stop();
				}
			else
				{
				mainCharacter.animation.CrossFade("WeaponRun");
				if (!marcusAudio.isPlaying)
					{
					marcusAudio.clip = stepsRunning;
					marcusAudio.Play();
					}
				}
			}
				
	}
	
	
	/// <summary>
	/// The 1.5 seconds outlasts every collider delay (0.3 to 0.7 s). Zeroing
	/// PlayerAttacking.damageCounter lets the next basic swing deal damage again.
	/// </summary>
	IEnumerator WaitTime ()
				{
		yield return new WaitForSeconds(1.5f);

		swordCollider.collider.enabled = false;
		skillBCollider.collider.enabled = false;
		skillCCollider.collider.enabled = false;

		particleEffect.SetActive(false);
		particleEffect02.SetActive(false);
		particleEffect03.SetActive(false);
		isAttacking = false;
		canMove = true;
		PlayerAttacking.damageCounter = 0;
		swordCollider.transform.localPosition = swdColliderLocalPosition;
		swordCollider.transform.localRotation = swdColliderLocalRotation;
	}
	
	IEnumerator SkillA ()
	{
		yield return new WaitForSeconds(.5f);
		swordCollider.collider.enabled = true;
		marcusAudio.Stop();
		if (!marcusAudio.isPlaying)
		{
			marcusAudio.clip = swordSlash01;
			marcusAudio.Play();
		}
	}

	IEnumerator SkillB ()
	{
		yield return new WaitForSeconds(.3f);
		skillBCollider.collider.enabled = true;
	}

	IEnumerator SkillC ()
	{
		yield return new WaitForSeconds(.7f);
		skillCCollider.collider.enabled = true;
		marcusAudio.Stop();
		if (!marcusAudio.isPlaying)
		{
			marcusAudio.clip = swordSlash01;
			marcusAudio.Play();
		}
	}

	/// <summary>
	/// Turns the rigidbody to face the target's transform, height difference included.
	/// </summary>
	void Rotating (RaycastHit hit)
	{
		Quaternion targetRotation = Quaternion.LookRotation(hit.transform.position - mainCharacter.transform.position);
		mainCharacter.rigidbody.MoveRotation(targetRotation);
	}
		
}
