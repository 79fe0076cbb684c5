/*
 * Builds the ControlTest scene in code: Child makes and places each object, Box gives it a sized
 * box collider, and every script's fields are wired directly to the objects and clips made beside
 * it. Zombie, Skill and Bar factor out shapes used more than once, and Clip makes silent clips
 * that carry only a name and a length. The enemy and boss templates are taken out of the scene
 * with Host.Prefab before being handed to their spawners. Program calls Build once at start and
 * again when the host loads LoadingScene or ControlTest.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level ControlTest as its scene holds it: the objects that its scripts look up or are given,
/// laid out on a floor seen from above. Clips are blank placeholders with a length.
/// </summary>
public static class Level
{
	public static void Build ()
	{
		Child(null, "SceneInit").AddComponent<SceneInit>();
		// Centred at -0.5 with height 1, the floor spans y -1 to 0 over 100 by 100, so its top
		// face is at y = 0.
		Box(null, "Floor", "Floor", new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));

		GameObject hero = Box(null, "Marcus", "Player", Vector3.zero, new Vector3(1, 2, 1));
		hero.AddComponent<NavMeshAgent>();
		hero.AddComponent<Animation>();
		hero.AddComponent<AudioSource>().clip = Clip("hurt");
		// Kinematic, so the host frame never moves the hero by this body's velocity and
		// AddExplosionForce leaves it untouched.
		hero.AddComponent<Rigidbody>().isKinematic = true;
		MarcusMovement movement = hero.AddComponent<MarcusMovement>();
		movement.stepsRunning = Clip("steps");
		movement.swordSlash01 = Clip("slash");
		PlayerHealth health = hero.AddComponent<PlayerHealth>();
		health.healthSlider = Bar(null, "HealthSlider");
		health.deathClip = Clip("death");
		hero.AddComponent<PlayerMana>().manaSlider = Bar(null, "ManaSlider");

		// The sword reaches 2 ahead of the hero; the wave and fire skills 3 all around.
		movement.swordCollider = Skill(hero, "Sword", new Vector3(0, 0, 1.25f), 1.5f, out movement.particleEffect);
		// Skill has already written the effect child into movement.particleEffect through its out
		// parameter, so the sword script and MarcusMovement hold the same object.
		PlayerAttacking sword = movement.swordCollider.AddComponent<PlayerAttacking>();
		sword.particleEffect = movement.particleEffect;
		sword.skillASound = Clip("skillA");
		movement.skillBCollider = Skill(hero, "SkillB", Vector3.zero, 6, out movement.particleEffect02);
		SkillBAttack wave = movement.skillBCollider.AddComponent<SkillBAttack>();
		wave.particleEffect = movement.particleEffect02;
		wave.waveSkill = Clip("wave");
		movement.skillCCollider = Skill(hero, "SkillC", Vector3.zero, 6, out movement.particleEffect03);
		SkillCAttack fire = movement.skillCCollider.AddComponent<SkillCAttack>();
		fire.particleEffect = movement.particleEffect03;
		fire.fireSkill = Clip("fire");

		GameObject phase = Child(null, "Phase1");
		// Matches the two zombies made under it just below; SubCounter moves the phase counter on
		// only when this reaches exactly zero, e.g. 2, then 1, then 0.
		phase.AddComponent<PhaseSwitch>().enemyCounter = 2;
		Zombie(phase, "Zombie1", "Enemy", new Vector3(5, 0, 0));
		Zombie(phase, "Zombie2", "Enemy", new Vector3(5, 0, 4));

		GameObject crate = Box(null, "Crate", "Box", new Vector3(-4, 0, 0), new Vector3(1, 1, 1));
		crate.AddComponent<AudioSource>();
		CrateHealth crateHealth = crate.AddComponent<CrateHealth>();
		crateHealth.smashCrate = Clip("smash");
		crateHealth.container = crate;
		// crate is the visible model child, while container is the whole crate object that holds
		// both it and the boards.
		crateHealth.crate = Child(crate, "CrateModel");
		crateHealth.crate.AddComponent<Renderer>();
		crateHealth.boards = Child(crate, "Boards");
		crateHealth.boards.AddComponent<BoardForce>().positionObject = crateHealth.boards;
		// Local x of ±0.3 under a crate at x -4 puts the boards at world x -4.3 and -3.7; their
		// rigidbodies are not kinematic, so any velocity they get moves them each frame.
		Box(crateHealth.boards, "BoardLeft", "Untagged", new Vector3(-0.3f, 0, 0), new Vector3(0.2f, 0.2f, 1)).AddComponent<Rigidbody>();
		Box(crateHealth.boards, "BoardRight", "Untagged", new Vector3(0.3f, 0, 0), new Vector3(0.2f, 0.2f, 1)).AddComponent<Rigidbody>();

		Box(null, "Obstacle", "Untagged", new Vector3(0, 0, -5), new Vector3(2, 2, 1)).AddComponent<Collision>();

		// A spawned enemy has no phase group, so each prefab carries its own phase of one.
		GameObject zombie = Zombie(null, "Zombie", "Enemy", Vector3.zero);
		zombie.AddComponent<PhaseSwitch>().enemyCounter = 1;
		// Out of the scene, this template gets no messages or collisions and only serves as the
		// object held in zombieSpawn.enemy.
		Host.Prefab(zombie);
		ZombieASpawn zombieSpawn = Child(null, "ZombieSpawner").AddComponent<ZombieASpawn>();
		zombieSpawn.enemy = zombie;
		zombieSpawn.limitSpawns = 3;
		zombieSpawn.spawnPoints = new[] { Child(null, "SpawnPointA", new Vector3(10, 0, 10)).transform, Child(null, "SpawnPointB", new Vector3(-10, 0, 10)).transform };
		GameObject boss = Zombie(null, "Boss", "Boss", Vector3.zero);
		boss.AddComponent<PhaseSwitch>().enemyCounter = 1;
		Host.Prefab(boss);
		BossSpawn bossSpawn = Child(null, "BossSpawner").AddComponent<BossSpawn>();
		bossSpawn.boss = boss;
		bossSpawn.limitSpawns = 1;
		bossSpawn.spawnPoints = new[] { Child(null, "BossPoint", new Vector3(0, 0, 25)).transform };

		// Made a trigger so that Host.Collide sends OnTriggerEnter rather than OnCollisionEnter to
		// it and to whatever starts to overlap it; the box spans x -2 to 2 and z 13 to 17.
		GameObject bossRoom = Box(null, "BossRoom", "Untagged", new Vector3(0, 0, 15), new Vector3(4, 2, 4));
		bossRoom.collider.isTrigger = true;
		bossRoom.AddComponent<AudioManagerTrigger>();

		// Clicks become rays cast straight down from the camera's own height of 6, with the
		// click's x and y taken as world x and z.
		GameObject mainCamera = Child(null, "Main Camera", new Vector3(2, 6, 3));
		// Camera.main finds the camera by this tag.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AudioSource>();
		CameraMov follow = mainCamera.AddComponent<CameraMov>();
		follow.target = hero.transform;
		follow.charA = follow.charB = follow.charC = hero;
		AudioManagerCamera music = mainCamera.AddComponent<AudioManagerCamera>();
		// A length of 30 keeps isPlaying true for 30 seconds after Play.
		music.calmMusic = Clip("calm", 30);
		music.actionMusic = Clip("action", 30);

		GameObject score = Child(null, "Score");
		score.AddComponent<Text>();
		score.AddComponent<ScoreManager>();
		Child(null, "SkillButtons").AddComponent<SkillManager>();
		PauseManager pause = Child(null, "PauseManager").AddComponent<PauseManager>();
		pause.canvasPause = Child(null, "PauseCanvas");
		pause.canvasButton = Child(null, "PauseButtonCanvas");
		GameOver gameOver = Child(null, "GameOver").AddComponent<GameOver>();
		// GameOver and PauseManager share the one PauseButtonCanvas object.
		gameOver.pauseButtonCanvas = pause.canvasButton;
		gameOver.gameoverCanvas = Child(null, "GameOverCanvas");
	}

	// A zombie or boss with its health bar, AI, blood, grunts and an attack collider in front.
	static GameObject Zombie (GameObject parent, string name, string tag, Vector3 at)
	{
		GameObject zombie = Child(parent, name, at);
		zombie.tag = tag;
		// The stub collider is a box, so this gives the zombie a body 1 wide, 2 tall and 1 deep.
		zombie.AddComponent<CapsuleCollider>().size = new Vector3(1, 2, 1);
		zombie.AddComponent<Animation>();
		// The audio source sits on an "Audio" child, not on the zombie itself.
		Child(zombie, "Audio").AddComponent<AudioSource>();
		BloodManager blood = zombie.AddComponent<BloodManager>();
		blood.zombieGruntA = Clip("gruntA");
		blood.zombieGruntB = Clip("gruntB");
		blood.bloodSplatter = Child(zombie, "Blood");
		blood.bloodSplatter.AddComponent<ParticleSystem>();
		// The tag picks BossHealth or EnemyHealth, which Program.Status reads back by the same
		// tag.
		if (tag == "Boss")
		{
			BossHealth bossHealth = zombie.AddComponent<BossHealth>();
			bossHealth.enemyHealthSlider = Bar(zombie, "HealthSlider");
			bossHealth.aiComponent = Child(zombie, "AI");
		}
		else
		{
			EnemyHealth enemyHealth = zombie.AddComponent<EnemyHealth>();
			enemyHealth.enemyHealthSlider = Bar(zombie, "HealthSlider");
			enemyHealth.aiComponent = Child(zombie, "AI");
		}
		// At local z 1.25 with depth 1, the attack box starts 0.25 beyond the zombie's 0.5
		// half-depth, so it does not begin overlapping its own body.
		GameObject attack = Box(zombie, "Attack", "Untagged", new Vector3(0, 0, 1.25f), new Vector3(1, 1, 1));
		attack.AddComponent<EnemyAttack>();
		zombie.AddComponent<EnemyAttackManager>().AttackColider = attack;
		return zombie;
	}

	static GameObject Skill (GameObject hero, string name, Vector3 at, float reach, out GameObject particleEffect)
	{
		// A reach of 1.5 at z 1.25 spans local z 0.5 to 2; a reach of 6 at the centre spans -3 to
		// 3.
		GameObject skill = Box(hero, name, "Untagged", at, new Vector3(reach, 1, reach));
		skill.AddComponent<AudioSource>();
		// The effect child is named after the skill, e.g. "SwordEffect".
		particleEffect = Child(skill, name + "Effect");
		return skill;
	}

	static Slider Bar (GameObject parent, string name)
	{
		Slider slider = Child(parent, name).AddComponent<Slider>();
		// Starts full at 100.
		slider.value = 100;
		return slider;
	}

	static GameObject Box (GameObject parent, string name, string tag, Vector3 at, Vector3 size)
	{
		GameObject box = Child(parent, name, at);
		box.tag = tag;
		box.AddComponent<Collider>().size = size;
		return box;
	}

	public static GameObject Child (GameObject parent, string name, Vector3 at = default(Vector3))
	{
		GameObject child = new GameObject(name);
		// With false, the transform keeps local values, so at is measured from the parent, or from
		// the world origin when parent is null.
		child.transform.SetParent(parent == null ? null : parent.transform, false);
		child.transform.localPosition = at;
		return child;
	}

	/// <summary>
	/// Clips default to one second, the length that AudioSource.isPlaying measures against.
	/// </summary>
	public static AudioClip Clip (string name, float length = 1)
	{
		return new AudioClip(name, length);
	}
}
