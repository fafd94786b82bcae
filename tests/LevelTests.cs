/*
 * Loads level scene 2 and drives it with the console game's text commands, checking the player's
 * limits, turbo bar, zap, wind, switch, trap, troll and star after set numbers of frames. Level
 * resets the shared input and sound log, loads, and then runs 6 frames. Commands go through
 * MenuTests.Run, which fails the test on any error from Game.Do. A wait of S seconds is round(60 ×
 * S) frames of the stub's fixed 1/60 step, so the timings below are frame counts.
 */
using UnityEngine;
using Xunit;

public class LevelTests {

	static PlayerControl player { get { return Game.player; } }

	/// <summary>
	/// Input.leftButton is static and would carry over from an earlier test; the sound log is
	/// cleared after loading so that sounds from Start don't count.
	/// </summary>
	static void Level () {
		Input.leftButton = false;
		Game.Load(2);
		AudioSource.played.Clear();
		MenuTests.Run("wait 0.1");
	}

	static void Limits (float min, float max) {
		Assert.Equal(min, player.minVelocity);
		Assert.Equal(max, player.maxVelocity);
	}

	[Fact]
	public void TurboChargesBoostsAndDrains () {
		Level();
		GUITexture bar = Game.turbo.guiTexture;
		Color white = bar.color;
		Assert.Equal(90, bar.pixelInset.width);
		Assert.All(Game.turbo.starboost, s => Assert.True(s.activeSelf));
		// 42 frames of holding leave the limits alone; after 6 more frames, the release switches
		// them to 4 to 20.
		MenuTests.Run("hold", "wait 0.7");
		Limits(0.5f, 4);
		MenuTests.Run("wait 0.1", "release");
		Limits(4, 20);
		Assert.Equal(Color.yellow, bar.color);
		Assert.Equal(4, player.rigidbody2D.velocity.magnitude, 3);
		Assert.Contains("boost bar", AudioSource.played);
		// Five more seconds end the boost; it has spent 300 of the 900, and the bar and stars show
		// the 600 left.
		MenuTests.Run("wait 5");
		Assert.Equal(600, player.currentboost);
		Limits(0.5f, 4);
		Assert.Equal(white, bar.color);
		Assert.Equal(60, bar.pixelInset.width);
		Assert.False(Game.turbo.starboost[2].activeSelf);
	}

	[Fact]
	public void TurboDoesNotChargeWithoutPowerAwayFromPlanetOrAfterRelease () {
		Level();
		// 299 is one below the 300 that a boost spends in the test above.
		player.currentboost = 299;
		MenuTests.Run("hold", "wait 1");
		Limits(0.5f, 4);

		Level();
		player.transform.position = new Vector3(73, 0, 0);
		MenuTests.Run("hold", "wait 1");
		Limits(0.5f, 4);

		Level();
		// Two 30-frame holds add up to more than the 48-frame hold that charged above, but the
		// release between them stops the charge.
		MenuTests.Run("hold", "wait 0.5", "release", "hold", "wait 0.5");
		Limits(0.5f, 4);
	}

	[Fact]
	public void PlayerMoveHoldsSpeedBetweenLimits () {
		Level();
		Assert.Equal(new Vector2(0.5f, 0), player.rigidbody2D.velocity);
		// Clamp checks min first: magnitude 0.5 is not below -0.5 but is above -5, so it returns
		// -5 and the velocity points back along right.
		player.minVelocity = -0.5f;
		player.maxVelocity = -5;
		MenuTests.Run("wait 0.5");
		Assert.Equal(-5, player.rigidbody2D.velocity.x, 3);
		player.minVelocity = 0.5f;
		player.maxVelocity = 4;
		MenuTests.Run("wait 0.1");
		Assert.Equal(4, player.rigidbody2D.velocity.x, 3);
	}

	[Fact]
	public void ZapReversesPlayerFreezesDroidAndLocksUntilReady () {
		Level();
		Assert.True(Game.zap.renderer.enabled);
		MenuTests.Run("enter zap");
		Limits(-0.5f, -5);
		Assert.False(Game.droid.aggro);
		Assert.True(Game.droid.recharging);
		Assert.True(Game.zap.stars.activeSelf);
		Assert.Contains("zap", AudioSource.played);
		AudioSource.played.Clear();
		MenuTests.Run("wait 1", "exit zap", "enter zap", "wait 4.3");
		Assert.Empty(AudioSource.played);
		Assert.False(Game.zap.renderer.enabled);
		Limits(0.5f, 4);
		Assert.False(Game.zap.stars.activeSelf);
		Assert.True(Game.droid.recharging);
		MenuTests.Run("wait 2");
		Assert.False(Game.droid.recharging);
		MenuTests.Run("exit zap", "enter zap");
		Limits(-0.5f, -5);
	}

	[Fact]
	public void WindPushesPlayerWithRisingLoopThatFadesOnExit () {
		Level();
		AudioSource sound = Game.wind.audio;
		MenuTests.Run("enter wind", "wait 4");
		Assert.True(sound.loop);
		Assert.InRange(sound.volume, 0.5f, 0.51f);
		Assert.InRange(player.transform.position.y, 3.9f, 4.1f);
		AudioSource.played.Clear();
		MenuTests.Run("enter wind");
		Assert.Empty(AudioSource.played);
		MenuTests.Run("exit wind");
		float y = player.transform.position.y;
		Assert.False(sound.loop);
		MenuTests.Run("wait 0.6");
		Assert.Equal(0, sound.volume);
		Assert.Equal(y, player.transform.position.y);
	}

	[Fact]
	public void SwitchTurnsGreenOnce () {
		Level();
		MenuTests.Run("enter switch");
		Assert.Equal(Color.green, Game.switcher.GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.green, Game.switcher.locklink.GetComponent<SpriteRenderer>().color);
		Assert.Equal(180, Game.switcher.transform.eulerAngles.z);
		Assert.Contains("switch", AudioSource.played);
		AudioSource.played.Clear();
		MenuTests.Run("exit switch", "enter switch");
		Assert.Equal(180, Game.switcher.transform.eulerAngles.z);
		Assert.Empty(AudioSource.played);
	}

	[Fact]
	public void TrapSetsTrapted () {
		Level();
		MenuTests.Run("enter trap");
		Assert.True(Game.trap.trapted);
	}

	[Fact]
	public void TrollHidesAndUnhidesWithSoundOncePerTenSeconds () {
		Level();
		MenuTests.Run("enter troll", "wait 1.5");
		Assert.Contains("troll", AudioSource.played);
		Assert.InRange(Game.troll.transform.position.x, 0.95f, 1.05f);
		Assert.InRange(Game.troll.transform.position.y, 1.95f, 2.05f);
		AudioSource.played.Clear();
		MenuTests.Run("exit troll", "wait 1.5");
		Assert.True(Game.troll.GetComponent<Animator>().GetBool("unhide"));
		Assert.InRange(Game.troll.transform.position.x, 0, 0.1f);
		// Counting from the first enter frame, the last enter comes 90 + 1 + 90 + 1 + 1 + 420 + 1
		// = 604 frames, just over 10 s, later; the enter inside that span stays silent.
		MenuTests.Run("enter troll", "exit troll", "wait 7");
		Assert.Empty(AudioSource.played);
		MenuTests.Run("enter troll");
		Assert.Contains("troll", AudioSource.played);
	}

	[Fact]
	public void StarHoldsStateanInItsAnimator () {
		Level();
		Assert.Equal(2, Game.star.GetComponent<Animator>().GetInteger("statean"));
	}
}
