/*
 * Drives the game through Play's commands and checks the resulting scene loads, object positions,
 * sprites and component states. Each test gets a fresh LevelManager and a freshly started game
 * from the constructor. Run captures everything a batch of commands prints, and several tests
 * compare those "scene N" lines exactly, so empty output means no scene was loaded. Named finds
 * objects in the player's live object list, so it reflects what is in play right now.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The menus, stages and their objects, through the scenes that examples/Play builds and the commands it reads.
/// </summary>
public class GameTests {
	/// <summary>
	/// Console output from Play.Start, which loads the first scene; one test reads it.
	/// </summary>
	string started;

	public GameTests() {
		// Clears LevelManager's private static instance so stage progress changed by one test
		// cannot carry into the next.
		typeof(LevelManager).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		started = Output(Play.Start);
	}

	/// <summary>
	/// Swaps Console.Out for a StringWriter while the action runs, so Debug.Log lines are captured
	/// too.
	/// </summary>
	internal static string Output(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// Runs the commands in order and returns everything they printed as a single string.
	/// </summary>
	static string Run(params string[] commands) {
		return Output(() => { foreach(string c in commands) Play.Command(c); });
	}

	static GameObject Named(string name) {
		// First throws when no object has the name, so a missing object fails the test.
		return Player.objects.First(g => g.name == name);
	}

	static string Sprite(string name) {
		return Named(name).GetComponent<SpriteRenderer>().sprite.name;
	}

	[Fact]
	public void MainMenuOpensStageMenuOnTouchAndQuitsOnEscape() {
		// Lets the menu run a frame before the tap; the first escape only returns from the stage
		// menu to scene 0, and the second quits.
		Run("wait 0.1");
		Assert.Equal("scene 1\n", Run("tap 5 5"));
		Run("escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Player.quit);
		Run("escape");
		Assert.True(Player.quit);
	}

	[Fact]
	public void TitleTextsFadeTogetherInAFourSecondCycle() {
		Func<float> alpha = () => Named("Title").GetComponent<TextMesh>().color.a;
		Run("wait 0.5");
		float first = alpha();
		Assert.Equal(first, Named("Subtitle").GetComponent<TextMesh>().color.a);
		Run("wait 2");
		Assert.Equal(1 - first, alpha(), 3);
		Run("wait 2");
		Assert.Equal(first, alpha(), 3);
	}

	[Fact]
	public void GameCallsTheAwakeSlotThatMyTestComponentRegistered() {
		Assert.Equal("scene 0\n", started);
		Assert.Equal("MyTest\n", Run("wait 0.1"));
	}

	[Fact]
	public void GameIgnoresASlotIndexOutOfRangeAndCallsAfterItIsDestroyed() {
		// With slot 1 nothing is printed; after the tap loads another scene, unregistering slot 0
		// with a new delegate must not throw.
		Named("MyTest").GetComponent<MyTestComponent>().awakeCallIndex = 1;
		Assert.Equal("", Run("wait 0.1"));
		Run("tap 5 5");
		Game.UnregisterAwakeEvent(0, () => { });
	}

	[Fact]
	public void StageMenuShowsEachStageAndOpensOnlyUnlockedOnes() {
		Run("tap 5 5", "wait 0.1");
		Assert.Equal("unlocked", Sprite("Stage2"));
		Assert.Equal("locked", Sprite("Stage3"));
		// The third stage is locked, so tapping it prints nothing, while the first stage opens
		// scene 2.
		Assert.Equal("", Run("tap 200 100"));
		Assert.Equal("scene 2\n", Run("tap 100 100"));
		Assert.Equal("scene 1\nscene 0\n", Run("escape", "wait 0.1", "escape"));
	}

	[Fact]
	public void StageButtonShowsLockedOverCompleted() {
		// stages[1] is completed but still locked, and Stage3 is expected to show locked;
		// stages[2] is unlocked and completed, and Stage4 shows completed.
		LevelManager.Instance.stages[1].completed = true;
		LevelManager.Instance.stages[2].completed = true;
		LevelManager.Instance.stages[2].locked = false;
		Run("tap 5 5", "wait 0.1");
		Assert.Equal("locked", Sprite("Stage3"));
		Assert.Equal("completed", Sprite("Stage4"));
	}

	[Fact]
	public void BallInThePipeCompletesTheStageAndOpensTheNext() {
		Run("tap 5 5", "tap 100 100", "pipe");
		Assert.DoesNotContain(Player.objects, g => g.name == "Ball" || g.name == "Shadow");
		Assert.True(LevelManager.Instance.stages[0].completed);
		Assert.False(LevelManager.Instance.stages[1].locked);
		// The next stage's scene is loaded between 1.9 and 2.1 seconds after the ball enters the
		// pipe.
		Assert.Equal("", Run("wait 1.9"));
		Assert.Equal("scene 3\n", Run("wait 0.2"));
		Assert.Equal(1, LevelManager.Instance.currentStage);
	}

	[Fact]
	public void BallInThePipeOfTheLastStageOpensTheMainMenuAtOnce() {
		LevelManager.Instance.stages[5].locked = false;
		Run("wait 0.1");
		// Tapping at 600 100 opens the sixth stage as scene 7, and its pipe leads straight to
		// scene 0 within the same run.
		Assert.Equal("scene 1\nscene 7\nscene 0\n", Run("tap 5 5", "tap 600 100", "pipe"));
		Assert.True(LevelManager.Instance.stages[5].completed);
	}

	[Fact]
	public void BallOnTheSpikesLeavesDebrisAndTheStageReloads() {
		Run("tap 5 5", "tap 100 100", "ball 40 50", "spikes");
		// The debris appears where the ball was moved; 0.4 to 0.5 seconds later the stage reloads
		// with the ball back at 0 300 0.
		Assert.Equal(new Vector3(40, 50, 0), Named("Debris(Clone)").transform.position);
		Assert.DoesNotContain(Player.objects, g => g.name == "Ball" || g.name == "Shadow");
		Assert.Equal("", Run("wait 0.4"));
		Assert.Equal("scene 2\n", Run("wait 0.1"));
		Assert.Equal(new Vector3(0, 300, 0), Named("Ball").transform.position);
	}

	[Fact]
	public void DebrisIsGoneAfterTwoSeconds() {
		Run("tap 5 5", "tap 100 100");
		Named("Ball").GetComponent<BallBehaviour>().DestroyBall();
		Run("wait 1.9");
		Assert.Contains(Player.objects, g => g.name == "Debris(Clone)");
		Run("wait 0.2");
		Assert.DoesNotContain(Player.objects, g => g.name == "Debris(Clone)");
	}

	[Fact]
	public void ShadowFollowsTheBallAndKeepsItsDepth() {
		Run("tap 5 5", "tap 100 100", "ball 70 80");
		// The shadow copies the ball's x and y but keeps its own z of 1.
		Assert.Equal(new Vector3(70, 80, 1), Named("Shadow").transform.position);
	}

	[Fact]
	public void WarpMovesTheBallToItsExit() {
		Run("tap 5 5", "tap 100 100", "warp");
		Assert.Equal(new Vector3(400, 200, 0), Named("Ball").transform.position);
	}

	[Fact]
	public void RotatorTurnsAtItsSpeed() {
		Run("tap 5 5", "tap 100 100", "wait 0.1");
		float before = Named("Rotator").transform.eulerAngles.z;
		Run("wait 1");
		// 90 degrees a second, to two decimals.
		Assert.Equal(before + 90, Named("Rotator").transform.eulerAngles.z, 2);
	}

	[Fact]
	public void SliderTurnsItsColliderOffForASecondAfterAFiveSecondHold() {
		Run("tap 5 5", "tap 100 100", "hold 5 5 5.1");
		Assert.False(Named("Slider").GetComponent<Collider2D>().enabled);
		Run("wait 1.1");
		Assert.True(Named("Slider").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void SliderStartsCountingAgainWhenTheFingerLifts() {
		// Two three-second holds add up to more than five seconds, but lifting the finger resets
		// the count, so the collider stays on.
		Run("tap 5 5", "tap 100 100", "hold 5 5 3", "hold 5 5 3");
		Assert.True(Named("Slider").GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void EachTouchSwapsThePolesAndEscapeOpensTheStageMenu() {
		// In the stage, each tap swaps the background between its two sprites and toggles the A
		// and B poles.
		Run("tap 5 5", "tap 100 100", "tap 5 5");
		Assert.Equal("background2", Sprite("Background"));
		Assert.False(Named("PoleA1").activeSelf);
		Assert.True(Named("PoleB1").activeSelf);
		Run("tap 5 5");
		Assert.Equal("background1", Sprite("Background"));
		Assert.True(Named("PoleA2").activeSelf);
		Assert.False(Named("PoleB2").activeSelf);
		Assert.Equal("scene 1\n", Run("escape"));
	}

	[Fact]
	public void ButtonShowsItsClickSpriteForATenthOfASecond() {
		Run("tap 5 5", "tap 100 100", "tap 600 400");
		Assert.Equal("click", Sprite("Button"));
		Run("wait 0.15");
		Assert.Equal("normal", Sprite("Button"));
	}

	[Fact]
	public void ButtonCancelsWhenTheTouchSlidesOff() {
		// Dragging off the button leaves the normal sprite, and a later tap still clicks it.
		Run("tap 5 5", "tap 100 100", "drag 600 400 5 5");
		Assert.Equal("normal", Sprite("Button"));
		Run("tap 600 400");
		Assert.Equal("click", Sprite("Button"));
	}
}
