/*
 * Plays the level that Level.Build lays out: the constructor builds it, runs one step and keeps
 * the hero Marcus, his movement, mana and health scripts and the two zombies' health. Time passes
 * only through Host.Run, so each test alternates clicks at an x, z point or direct calls with runs
 * of set seconds. It then checks positions, animations, clips and the static state of the score,
 * phase, spawn and music managers.
 */
using System.Linq;
using RAIN.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level ControlTest as the example lays it out.
/// </summary>
public class LevelTests : WorldTest
{
	readonly GameObject hero;
	readonly MarcusMovement movement;
	readonly PlayerMana mana;
	readonly PlayerHealth health;
	readonly EnemyHealth zombie1, zombie2;

	public LevelTests ()
	{
		Level.Build();
		Host.Run(Host.step);
		hero = GameObject.Find("Marcus");
		movement = hero.GetComponent<MarcusMovement>();
		mana = hero.GetComponent<PlayerMana>();
		health = hero.GetComponent<PlayerHealth>();
		zombie1 = Find<EnemyHealth>("Zombie1");
		zombie2 = Find<EnemyHealth>("Zombie2");
	}

	/// <summary>
	/// Two seconds covers the walks made here, since a 3-unit walk ends within 1 s.
	/// </summary>
	void WalkTo (float x, float z)
	{
		Host.Click(x, z);
		Host.Run(2);
	}

	// Frame by frame until it holds, for 2 s at most.
	static void RunUntil (System.Func<bool> done)
	{
		for (int i = 0; i < 100 && !done(); i++)
			Host.Run(Host.step);
	}

	[Fact]
	public void TheHeroWalksToAClickOnTheFloor ()
	{
		Host.Click(3, 0);
		Assert.True(hero.animation.IsPlaying("WeaponRun"));
		Assert.Equal("steps", hero.audio.clip.name);
		Assert.True(hero.audio.isPlaying);
		// A 3-unit walk must end within a second, at (3, 0, 0) to within the 1e-5 tolerance of
		// Vector3 ==.
		Host.Run(1);
		Assert.Equal(new Vector3(3, 0, 0), hero.transform.position);
		Assert.True(hero.animation.IsPlaying("WeaponIdle"));
		Assert.False(hero.audio.isPlaying);
	}

	[Fact]
	public void ClicksOnOtherThingsOrDuringAnAttackDoNotMoveTheHeroAndAnObstacleStopsIt ()
	{
		Host.Click(5, 4);
		Host.Click(-4, 0);
		Host.Run(1);
		Assert.Equal(Vector3.zero, hero.transform.position);
		WalkTo(3, 0);
		// From (3, 0) the click at (5, 0) starts an attack, and the floor click made during it
		// must be ignored; the extra second lets the attack end.
		Host.Click(5, 0);
		Host.Click(0, 0.7f);
		Host.Run(1);
		Assert.Equal(new Vector3(3, 0, 0), hero.transform.position);
		Host.Run(1);
		WalkTo(0, 0);
		// A walk toward z -9 must stop at the obstacle short of z -4.6, with remainingDistance 0.
		WalkTo(0, -9);
		Assert.True(hero.transform.position.z > -4.6f);
		Assert.Equal(0, hero.GetComponent<NavMeshAgent>().remainingDistance);
	}

	[Fact]
	public void TheThreeSkillsHitAZombieInRangeForTheirDamageAndMana ()
	{
		// Traced: skill 1 takes mana from 60 to 70, skill 2 from 70 to 45 and skill 3 from 51 to
		// 16, while zombie1 goes 100, 75, 45, -5, so health is not floored at zero.
		WalkTo(3, 0);
		mana.currentMana = 60;
		mana.timer = 2;
		Host.Click(5, 0);
		Assert.Equal(new Vector3(1, 0, 0), hero.transform.forward);
		Assert.True(hero.animation.IsPlaying("SwordAttack"));
		Assert.Equal(70, mana.currentMana);
		// The sword collider turns on between 0.46 s and 0.50 s after the click.
		Host.Run(0.46f);
		Assert.False(movement.swordCollider.collider.enabled);
		Host.Run(0.04f);
		Assert.True(movement.swordCollider.collider.enabled);
		Assert.Equal(75, zombie1.currentHealth);
		Assert.Equal("slash", hero.audio.clip.name);
		Host.Run(1);
		Assert.False(movement.swordCollider.collider.enabled);
		Assert.False(movement.particleEffect.activeSelf);
		Assert.True(movement.canMove);

		Find<SkillManager>("SkillButtons").AttackSelect(2);
		Host.Click(5, 0);
		Assert.True(hero.animation.IsPlaying("SwordAttack03"));
		Assert.Equal(45, mana.currentMana);
		Host.Run(0.3f);
		Assert.Equal(45, zombie1.currentHealth);
		Host.Run(1.2f);

		mana.currentMana = 51;
		mana.timer = 2;
		Find<SkillManager>("SkillButtons").AttackSelect(3);
		Host.Click(5, 0);
		Assert.True(hero.animation.IsPlaying("SwordAttack02"));
		Assert.Equal(16, mana.currentMana);
		// Skill 3 lands between 0.66 s and 0.70 s.
		Host.Run(0.66f);
		Assert.Equal(45, zombie1.currentHealth);
		Host.Run(0.04f);
		Assert.Equal(-5, zombie1.currentHealth);
	}

	[Fact]
	public void ATargetOutOfRangeOrTooLittleManaGetsNoAttack ()
	{
		// From x 2.4 the click at x 5 is 2.6 away and gets no attack, while from x 3 it is 2 away
		// and does.
		WalkTo(2.4f, 0);
		Host.Click(5, 0);
		Assert.False(movement.isAttacking);
		SkillManager skills = Find<SkillManager>("SkillButtons");
		skills.AttackSelect(3);
		Host.Click(5, 4);
		Assert.False(movement.isAttacking);
		WalkTo(3, 0);
		// 50 mana is refused for skill 3, which ran with 51 before, and 35 for skill 2, and a
		// refused skill takes no mana.
		mana.currentMana = 50;
		Host.Click(5, 0);
		skills.AttackSelect(2);
		mana.currentMana = 35;
		Host.Click(5, 0);
		Host.Run(1);
		Assert.Equal(100, zombie1.currentHealth);
		Assert.Equal(35, mana.currentMana);
	}

	[Fact]
	public void TheSwordHitsOnceASwing ()
	{
		// With both zombies in reach, each swing takes 25 from their summed 200 only once: 175,
		// then 150.
		zombie2.transform.position = new Vector3(5, 0, 1);
		WalkTo(3, 0);
		Host.Click(5, 0);
		Host.Run(1.5f);
		Assert.Equal(175, zombie1.currentHealth + zombie2.currentHealth);
		Host.Click(5, 0);
		Host.Run(1.5f);
		Assert.Equal(150, zombie1.currentHealth + zombie2.currentHealth);
	}

	[Fact]
	public void ManaRegainsTwoEveryTwoSecondsWithinZeroAndAHundred ()
	{
		// Mana is kept within 0 and 100: adding 10 leaves 100, removing 120 gives 0, then 2 s
		// regain 2.
		mana.AddMana(10);
		Host.Run(Host.step);
		Assert.Equal(100, mana.currentMana);
		mana.RemoveMana(120);
		Host.Run(Host.step);
		Assert.Equal(0, mana.currentMana);
		Host.Run(2);
		Assert.Equal(2, mana.currentMana);
		Assert.Equal(2, mana.manaSlider.value);
	}

	[Fact]
	public void AKilledZombieDiesScoresAndIsRemovedAndABrokenCrateFliesApart ()
	{
		WalkTo(3, 0);
		// 25 is exactly skill 1's damage, so the first swing kills.
		zombie1.currentHealth = 25;
		Host.Click(5, 0);
		Host.Run(0.5f);
		GameObject dead = zombie1.gameObject;
		Assert.Equal(0, zombie1.enemyHealthSlider.value);
		Assert.True(dead.GetComponentInChildren<ParticleSystem>().isPlaying);
		Assert.StartsWith("grunt", dead.transform.Cast<Transform>().First().gameObject.audio.clip.name);
		Assert.True(dead.animation.IsPlaying("Death"));
		Assert.False(zombie1.aiComponent.activeSelf);
		Assert.True(dead.collider.isTrigger);
		Assert.Equal(10, ScoreManager.score);
		// The dead zombie goes between 4.4 s and 4.5 s after the click.
		Host.Run(3.9f);
		Assert.NotNull(GameObject.Find("Zombie1"));
		Host.Run(0.1f);
		Assert.Null(GameObject.Find("Zombie1"));

		CrateHealth crate = Find<CrateHealth>("Crate");
		WalkTo(-3, 0);
		// The crate adds 2 points, 10 to 12, and its boards fly up and apart by 0.6 s and are gone
		// by 0.9 s.
		Host.Click(-4, 0);
		Host.Run(0.5f);
		Assert.False(crate.crate.renderer.enabled);
		Assert.Equal("smash", crate.audio.clip.name);
		Assert.True(crate.audio.isPlaying);
		Assert.Equal(12, ScoreManager.score);
		Host.Run(0.1f);
		Assert.True(crate.boards.activeSelf);
		Transform left = GameObject.Find("BoardLeft").transform, right = GameObject.Find("BoardRight").transform;
		Assert.True(left.position.y > 1 && right.position.y > 1 && right.position.x - left.position.x > 0.65f);
		Host.Run(0.3f);
		Assert.False(crate.boards.activeSelf);
	}

	[Fact]
	public void ADeadEnemyTakesNoMoreHitsAndThePhaseEndsWithTheLastOfItsGroup ()
	{
		// A hit on a dead zombie changes nothing, so the score is 10, not 20, and the phase moves
		// only when zombie2 dies too.
		zombie1.TakeDamage(100);
		zombie1.TakeDamage(100);
		Assert.Equal(0, zombie1.currentHealth);
		Assert.Equal(10, ScoreManager.score);
		Assert.Equal(0, PhaseManager.phaseCounter);
		zombie2.TakeDamage(150);
		Assert.Equal(1, PhaseManager.phaseCounter);
	}

	[Fact]
	public void TheBossDiesAndEndsTheBossMusic ()
	{
		// Traced: the boss's 100 health less 60 shows 40, two more hits leave -20, and its death
		// ends the boss room and adds one phase and 10 points.
		Host.Run(35.1f);
		BossHealth boss = Host.Objects.Single(g => g.tag == "Boss").GetComponent<BossHealth>();
		Assert.True(AudioManagerCamera.isBossRoom);
		boss.TakeDamage(60);
		Assert.Equal(40, boss.enemyHealthSlider.value);
		boss.TakeDamage(60);
		boss.TakeDamage(60);
		Assert.Equal(-20, boss.currentHealth);
		Assert.True(boss.animation.IsPlaying("Death"));
		Assert.False(AudioManagerCamera.isBossRoom);
		Assert.Equal(1, PhaseManager.phaseCounter);
		Assert.Equal(10, ScoreManager.score);
		Host.Run(4);
		Assert.False(boss);
	}

	[Fact]
	public void ZombiesHurtTheHeroAndItsDeathEndsTheGame ()
	{
		Assert.True(GameObject.Find("Zombie1/Attack").activeSelf);
		// Each hit costs the hero 10: 90 first, 80 after walking off and back.
		Host.Click(5, 2.2f);
		RunUntil(() => health.currentHealth < 100);
		Assert.Equal(90, health.currentHealth);
		Assert.True(hero.animation.IsPlaying("Hit"));
		Host.Run(1);
		WalkTo(3, 4);
		WalkTo(5, 2.2f);
		Assert.Equal(80, health.currentHealth);

		health.currentHealth = 10;
		WalkTo(3, 4);
		Host.Click(5, 2.2f);
		RunUntil(() => PlayerHealth.isDead);
		Assert.True(hero.animation.IsPlaying("Dying"));
		Assert.Equal("death", hero.audio.clip.name);
		Assert.False(movement.enabled);
		// Game over shows one step after the 2 s, and the steady zombie count over 8 s shows
		// spawning stopped.
		Host.Run(2);
		Assert.True(zombie2.animation.IsPlaying("Idle"));
		Assert.False(zombie2.aiComponent.activeSelf);
		Assert.False(GameObject.Find("GameOverCanvas"));
		Host.Run(Host.step);
		Assert.True(GameObject.Find("GameOverCanvas"));
		Assert.False(GameObject.Find("PauseButtonCanvas"));
		int zombies = Host.Objects.Count(g => g.name == "Zombie");
		Host.Run(8);
		Assert.Equal(zombies, Host.Objects.Count(g => g.name == "Zombie"));

		Find<GameOver>("GameOver").GORestart();
		Host.Run(Host.step);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheDeadHeroTakesNoMoreDamageAndRestoreHealthRefills ()
	{
		// Health goes 100, 0, then -10, the second hit setting no clip, and the zombie placed
		// beside the dead hero adds nothing.
		health.TakeDamage(100);
		hero.audio.clip = null;
		health.TakeDamage(10);
		Assert.Null(hero.audio.clip);
		zombie1.transform.position = new Vector3(0, 0, -1.25f);
		Host.Click(3, 0);
		Host.Run(1);
		Assert.Equal(-10, health.currentHealth);
		Assert.Equal(Vector3.zero, hero.transform.position);
		health.RestoreHealth();
		Assert.Equal(100, health.healthSlider.value);
	}

	[Fact]
	public void TheRainActionsTurnTheAttackColliderOnAndOff ()
	{
		// GameObject.Find sees only active objects, so the checks show the attack object switched
		// off and then on.
		new AttackDisabled().Execute(new AI());
		Host.Run(Host.step);
		Assert.False(GameObject.Find("Zombie1/Attack"));
		new AttackEnabled().Execute(new AI());
		Host.Run(Host.step);
		Assert.True(GameObject.Find("Zombie1/Attack"));
	}

	[Fact]
	public void ZombiesAndABossSpawnUpToTheirLimits ()
	{
		// The first zombie comes between 7.9 s and 8 s near spawn point A or B, and later spawning
		// stops at 3 zombies and 1 boss.
		Host.Run(7.9f);
		Assert.DoesNotContain(Host.Objects, g => g.name == "Zombie");
		Host.Run(0.1f);
		GameObject spawned = Host.Objects.Single(g => g.name == "Zombie");
		Assert.Contains(new[] { GameObject.Find("SpawnPointA"), GameObject.Find("SpawnPointB") }, p =>
			System.Math.Abs(p.transform.position.x - spawned.transform.position.x) <= 2 && System.Math.Abs(p.transform.position.z - spawned.transform.position.z) <= 2);
		Host.Run(32);
		Assert.Equal(3, Host.Objects.Count(g => g.name == "Zombie"));
		Assert.Equal(1, Host.Objects.Count(g => g.tag == "Boss"));
		Assert.Equal("action", GameObject.Find("Main Camera").audio.clip.name);
		Host.Run(35);
		Assert.Equal(1, Host.Objects.Count(g => g.tag == "Boss"));
	}

	[Fact]
	public void NothingSpawnsAfterTheHerosDeathAndANewLoadResetsTheCounters ()
	{
		health.TakeDamage(100);
		Host.Run(40);
		Assert.DoesNotContain(Host.Objects, g => g.name == "Zombie" || g.tag == "Boss");
		// These counters are static and outlive a load, so the restart must put them back to zero.
		ZombieASpawn.spawnCounter = 3;
		BossSpawn.bossCounter = 1;
		PhaseManager.phaseCounter = 2;
		AudioManagerCamera.isBossRoom = true;
		Host.onLoad = level => Level.Build();
		Find<PauseManager>("PauseManager").SetRestart();
		Host.Run(2 * Host.step);
		Assert.False(PlayerHealth.isDead);
		Assert.Equal(0, ZombieASpawn.spawnCounter + BossSpawn.bossCounter + PhaseManager.phaseCounter);
		Assert.False(AudioManagerCamera.isBossRoom);
	}

	[Fact]
	public void CalmMusicRepeatsAndTheBossRoomSwitchesToAction ()
	{
		AudioSource music = GameObject.Find("Main Camera").audio;
		Assert.Equal("calm", music.clip.name);
		Host.Run(30.1f);
		Assert.True(music.isPlaying);
		Host.Click(0, 12.8f);
		Host.Run(4);
		Assert.True(AudioManagerCamera.isBossRoom);
		Assert.Equal("action", music.clip.name);
	}

	[Fact]
	public void TheScoreShowsAndAHigherOneIsSavedOnTheHerosDeath ()
	{
		// The best score of 5 stays while the hero lives, becomes 10 at his death and survives
		// Host.Reset.
		PlayerPrefs.SetInt("Player Score", 5);
		zombie1.TakeDamage(100);
		Host.Run(Host.step);
		Assert.Equal("Score: 10", Find<Text>("Score").text);
		Assert.Equal(5, PlayerPrefs.GetInt("Player Score"));
		health.TakeDamage(100);
		Host.Run(Host.step);
		Assert.Equal(10, PlayerPrefs.GetInt("Player Score"));

		Host.Reset();
		GameObject best = new GameObject("Best");
		best.AddComponent<Text>();
		best.AddComponent<HighscoreManager>();
		Host.Run(Host.step);
		Assert.Equal("10", best.GetComponent<Text>().text);
	}

	[Fact]
	public void OnlyAHigherScoreIsSavedAndPhaseFifteenSavesIt ()
	{
		Host.Reset();
		PlayerPrefs.SetInt("Player Score", 30);
		Level.Build();
		Host.Run(Host.step);
		// At phase 15 a score of 20 leaves the saved 30, and 40 replaces it.
		ScoreManager.score = 20;
		PhaseManager.phaseCounter = 15;
		Host.Run(Host.step);
		Assert.Equal(30, PlayerPrefs.GetInt("Player Score"));
		ScoreManager.score = 40;
		Host.Run(Host.step);
		Assert.Equal(40, PlayerPrefs.GetInt("Player Score"));
	}

	[Fact]
	public void PauseFreezesTheGameUntilContinue ()
	{
		PauseManager pause = Find<PauseManager>("PauseManager");
		// Over the paused second the hero barely moves, and the whole walk ends in the second
		// after SetContinue.
		Host.Click(3, 0);
		pause.SetPause();
		Host.Run(1);
		Assert.Equal(0, Time.timeScale);
		Assert.True(pause.canvasPause.activeSelf);
		Assert.False(pause.canvasButton.activeSelf);
		Assert.True(hero.transform.position.x < 0.1f);
		pause.SetContinue();
		Host.Run(1);
		Assert.Equal(new Vector3(3, 0, 0), hero.transform.position);
		Assert.False(pause.canvasPause.activeSelf);
		Assert.True(pause.canvasButton.activeSelf);
	}

	[Fact]
	public void RestartAndReturnLoadTheirScenesWithTimeRunning ()
	{
		PauseManager pause = Find<PauseManager>("PauseManager");
		// timeScale must return to 1 even when the scene is left while paused.
		pause.SetPause();
		pause.SetRestart();
		Assert.Equal(1, Time.timeScale);
		Host.Run(Host.step);
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Level.Build();
		Host.Run(Host.step);
		pause = Find<PauseManager>("PauseManager");
		pause.SetPause();
		pause.SetReturn();
		Host.Run(Host.step);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
