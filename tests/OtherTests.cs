/*
 * Exercises the enemy wander action and the player-side controllers with the same host clock,
 * clicks and touches as the menu tests. WanderLocation runs directly against a RAIN AI and the
 * global NavigationManager graph list, which the test empties afterwards. The Hero<T> helper
 * builds one shared scene of camera, floor and enemy around any controller type. The Runner helper
 * puts the runner on its ground with the static timer and completion flag set as a finished run
 * leaves them, so the tests check that the scripts start from or reset that state.
 */
using System.Linq;
using RAIN.Action;
using RAIN.Core;
using RAIN.Navigation;
using RAIN.Navigation.Graph;
using UnityEngine;
using Xunit;

/// <summary>
/// Enemy wander, the other hero controllers and the runner.
/// </summary>
public class OtherTests : WorldTest
{
	[Fact]
	public void WanderStoresAPointTwoToThreeAwayOnTheGraph ()
	{
		// A 20 by 20 graph with the AI at (9, 0, -9), one unit inside a corner, so points in most
		// directions lie off the graph.
		RAINNavigationGraph graph = new RAINNavigationGraph { minX = -10, maxX = 10, minZ = -10, maxZ = 10 };
		NavigationManager.Instance.Graphs.Clear();
		NavigationManager.Instance.Graphs.Add(graph);
		AI ai = new AI();
		ai.Kinematic.Position = new Vector3(9, 0, -9);
		WanderLocation wander = new WanderLocation();
		// There are twenty rounds because the point is random: each point must lie 2 to 4.24 (3 *
		// 1.4143) away, inside the graph and within 3 of the AI on both x and z (x ≥ 6, z ≤ -6).
		for (int i = 0; i < 20; i++)
		{
			wander.Start(ai);
			Assert.Equal(RAINAction.ActionResult.SUCCESS, wander.Execute(ai));
			wander.Stop(ai);
			Vector3 target = ai.WorkingMemory.GetItem<Vector3>("varMoveTo");
			Assert.InRange(Vector3.Distance(ai.Kinematic.Position, target), 2, 3 * 1.4143f);
			Assert.True(graph.Contains(target) && target.x >= 6 && target.z <= -6);
		}
		// With no graph the action must return FAILURE; running it on a task with a 5 second wait
		// makes an endless search fail the test instead of hanging it.
		NavigationManager.Instance.Graphs.Clear();
		System.Threading.Tasks.Task<RAINAction.ActionResult> offGraph = System.Threading.Tasks.Task.Run(() => wander.Execute(ai));
		Assert.True(offGraph.Wait(5000));
		Assert.Equal(RAINAction.ActionResult.FAILURE, offGraph.Result);
	}

	// A hero with the controller T on a floor, an enemy at (5, 5) and the camera above.
	static GameObject Hero<T> () where T : Component, new()
	{
		// The floor's top is at y 0 (centre -0.5, height 1), and the enemy's box reaches from y -1
		// to 1 at (5, 5).
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 10, 0);
		GameObject floor = new GameObject("Floor") { tag = "Floor" };
		floor.transform.position = new Vector3(0, -0.5f, 0);
		floor.AddComponent<Collider>().size = new Vector3(50, 1, 50);
		GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
		enemy.transform.position = new Vector3(5, 0, 5);
		enemy.AddComponent<Collider>().size = new Vector3(1, 2, 1);
		GameObject hero = new GameObject("Hero") { tag = "Player" };
		hero.AddComponent<NavMeshAgent>();
		hero.AddComponent<Animation>();
		hero.AddComponent<AudioSource>();
		// One step lets the controller start before a test checks or clicks.
		hero.AddComponent<T>();
		Host.Run(Host.step);
		return hero;
	}

	[Theory]
	[InlineData(typeof(CharacterMovement), "WeaponRun", "WeaponIdle")]
	[InlineData(typeof(CharacterMovementPassive), "Run", "ActionIdle")]
	public void ClickToMoveControllersWalkWithTheirAnimationsAndStayOnAnEnemyClick (System.Type controller, string run, string idle)
	{
		// Hero is generic and private, so it is found and closed over the controller type by
		// reflection.
		GameObject hero = (GameObject)typeof(OtherTests).GetMethod("Hero", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
			.MakeGenericMethod(controller).Invoke(null, null);
		// Set reaches the field whether it is public or private.
		Set(hero.GetComponent(controller), "stepsRunning", Level.Clip("steps"));
		// A floor click at (3, 0) starts the run animation and footsteps; after one second the
		// hero stands at (3, 0, 0), idle and silent.
		Host.Click(3, 0);
		Assert.True(hero.animation.IsPlaying(run));
		Assert.True(hero.audio.isPlaying);
		Host.Run(1);
		Assert.Equal(new Vector3(3, 0, 0), hero.transform.position);
		Assert.True(hero.animation.IsPlaying(idle));
		Assert.False(hero.audio.isPlaying);
		// A click on the enemy must leave the hero where it was.
		Host.Click(5, 5);
		Host.Run(1);
		Assert.Equal(new Vector3(3, 0, 0), hero.transform.position);
	}

	[Fact]
	public void MainCharacterMovementSetsUpTheSwordLayerAndWalksToAnyClick ()
	{
		GameObject hero = Hero<MainCharacterMovement>();
		// SwordAttack sits on layer 1 and plays once, above the looping WeaponRun on the base
		// layer.
		Assert.Equal(1, hero.animation["SwordAttack"].layer);
		Assert.Equal(WrapMode.Once, hero.animation["SwordAttack"].wrapMode);
		Assert.Equal(WrapMode.Loop, hero.animation["WeaponRun"].wrapMode);
		// Unlike the other controllers, this one walks onto the enemy; y 1 is the top of the
		// enemy's box, centre 0 plus half of height 2.
		Host.Click(5, 5);
		Host.Run(3);
		Assert.Equal(new Vector3(5, 1, 5), hero.transform.position);
	}

	[Fact]
	public void NavMovementWalksAndPlaysTheTurnsAsTheHeroTurns ()
	{
		GameObject hero = Hero<NavMovement>();
		// Walking starts at the click, the right turn plays one step later, and Idle follows once
		// the hero stops; the later click to (3, 3) turns the other way and plays left_turn.
		Host.Click(3, 0);
		Assert.True(hero.animation.IsPlaying("walking"));
		Host.Run(Host.step);
		Assert.True(hero.animation.IsPlaying("right_turn"));
		Host.Run(1);
		Assert.True(hero.animation.IsPlaying("Idle"));
		Host.Click(3, 3);
		Host.Run(Host.step);
		Assert.True(hero.animation.IsPlaying("left_turn"));
	}

	[Fact]
	public void NavMovementIgnoresTurnsBelowItsSmallAngle ()
	{
		GameObject hero = Hero<NavMovement>();
		// A 0.3 degree yaw in one step keeps Idle, while a 1 degree yaw in the next step plays
		// right_turn.
		hero.transform.Rotate(new Vector3(0, 0.3f, 0));
		Host.Run(Host.step);
		Assert.True(hero.animation.IsPlaying("Idle"));
		hero.transform.Rotate(new Vector3(0, 1, 0));
		Host.Run(Host.step);
		Assert.True(hero.animation.IsPlaying("right_turn"));
	}

	// The runner on its start point, standing on a long ground, with the state a finished run left.
	static characterMovement Runner ()
	{
		// The ground's top is at y 0.05, and the runner's 2-high controller, centred at 1.05, has
		// its bottom there, so it starts grounded.
		new GameObject("Ground").AddComponent<Collider>().size = new Vector3(100, 0.1f, 10);
		GameObject runner = new GameObject("Runner") { tag = "Player" };
		runner.transform.position = new Vector3(0.8f, 1.05f, 0);
		runner.AddComponent<CharacterController>().size = new Vector3(1, 2, 1);
		runner.AddComponent<AudioSource>();
		runner.AddComponent<Animation>();
		characterMovement movement = runner.AddComponent<characterMovement>();
		movement.speed = 5;
		movement.mainSong = Level.Clip("song", 60);
		// timer -1 and isComplete true are the static values a finished run leaves; the end test
		// checks that they get reset.
		characterMovement.timer = -1;
		characterMovement.isComplete = true;
		return movement;
	}

	[Fact]
	public void TheRunnerRunsAfterItsDelayAndItsEndLoadsTheMenuWithTheStateReset ()
	{
		characterMovement runner = Runner();
		GameObject end = new GameObject("End");
		end.transform.position = new Vector3(6, 1.05f, 0);
		end.AddComponent<Collider>().isTrigger = true;
		end.AddComponent<EndGame>();
		GUIControl.killCounter = 7;
		// At 1.96 s the runner is still at the start with no music; by 2.26 s it has moved past x
		// 1.2 on the ground, running, with the song playing.
		Host.Run(1.96f);
		Assert.Equal(new Vector3(0.8f, 1.05f, 0), runner.transform.position);
		Assert.False(runner.audio.isPlaying);
		Host.Run(0.3f);
		Assert.True(runner.transform.position.x > 1.2f);
		Assert.Equal(1.05f, runner.transform.position.y, 3);
		Assert.True(runner.animation.IsPlaying("Run"));
		Assert.Equal("song", runner.audio.clip.name);
		Assert.True(runner.audio.isPlaying);
		// By 3.26 s it has reached the trigger at x 6, flagged the run complete and stopped
		// moving.
		Host.Run(1);
		Assert.True(characterMovement.isComplete);
		float stopped = runner.transform.position.x;
		// The menu loads between 5.76 s and 5.96 s, resetting timer to 2, isComplete to false and
		// killCounter from 7 to 1.
		Host.Run(2.5f);
		Assert.Equal(stopped, runner.transform.position.x);
		Assert.Equal("", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(2, characterMovement.timer);
		Assert.False(characterMovement.isComplete);
		Assert.Equal(1, GUIControl.killCounter);
	}

	[Fact]
	public void TheRunnerJumpsOnlyFromTheGroundAndLands ()
	{
		characterMovement runner = Runner();
		// After a tap during the start delay, the runner is back at ground height at 2.2 s.
		Host.Tap(new Touch { phase = TouchPhase.Began });
		Host.Run(2.2f);
		Assert.Equal(1.05f, runner.transform.position.y, 3);
		// The second tap, 0.2 s into the jump, must not start another jump from the air.
		Host.Tap(new Touch { phase = TouchPhase.Began });
		Host.Run(0.2f);
		Host.Tap(new Touch { phase = TouchPhase.Began });
		float top = 0;
		for (int i = 0; i < 60; i++)
		{
			Host.Run(Host.step);
			top = System.Math.Max(top, runner.transform.position.y);
		}
		// The peak over the next 60 steps must lie between 2.4 and 2.65 (1.05 + 64/40), and the
		// runner must end back at y 1.05.
		Assert.InRange(top, 2.4f, 1.05f + 8 * 8 / 40f);
		Assert.Equal(1.05f, runner.transform.position.y, 3);
	}
}
