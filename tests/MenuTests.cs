/*
 * Writes chosen saved prefs, loads the start menu and checks what it shows for each unlock value,
 * best time, star rating and reward, then drives clicks, keys and the rocket flight through
 * Game.Do. Because Game, Engine, Input and PlayerPrefs are all static, the assembly attribute
 * turns off parallel test runs. Run, shared with LevelTests, fails the test on any command error.
 * Planets and GoPlanets reduce the menu to short strings: a texture name or - per planet, and
 * gone, on or off for its GoPlanet.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {

	static StartMenuRocket menu { get { return Game.menu; } }

	internal static void Run (params string[] commands) {
		foreach (string c in commands) {
			Assert.Null(Game.Do(c));
		}
	}

	/// <summary>
	/// DeleteAll writes the emptied file at once; the values set after it live only in memory,
	/// which is where the menu reads them.
	/// </summary>
	static void Menu (params (string key, int value)[] prefs) {
		PlayerPrefs.DeleteAll();
		foreach (var p in prefs) {
			PlayerPrefs.SetInt(p.key, p.value);
		}
		Input.leftButton = false;
		Game.Load(0);
	}

	static string Planets () {
		return string.Join(" ", menu.planets.Select(p => p.guiTexture.enabled ? p.guiTexture.texture.name : "-"));
	}

	static string GoPlanets () {
		return string.Join(" ", menu.planets.Select(p => p.GetComponent<GoPlanet>()).Select(g => g == null ? "gone" : g.enabled ? "on" : "off"));
	}

	static string Icons (int i) {
		return string.Join(" ", Game.rewardIcons.Select(c => menu.rewards[i].transform.FindChild(c).guiTexture.texture.name));
	}

	/// <summary>
	/// After 4.1 s (246 frames), the rocket has reached the next planet with its flame off while
	/// the menu is still loaded; the level loads within one more second.
	/// </summary>
	static void FliesThenLoads (float fromX, float toX, int level) {
		Assert.Equal(fromX, menu.rocket.position.x, 2);
		Run("wait 4.1");
		Assert.Equal(toX, menu.rocket.position.x, 2);
		Assert.Equal(0.53, menu.rocket.position.y, 2);
		Assert.False(menu.rocketRocket.renderer.enabled);
		Assert.Equal(0, Game.level);
		Run("wait 1");
		Assert.Equal(level, Game.level);
	}

	[Fact]
	public void UnlockedTwoShowsFirstResultsAndFliesToThirdPlanet () {
		// Planet 2 is the next one, so the rocket flies from planet 1 at -0.8 to planet 2 at 1.87
		// and loads scene 4, the planet index plus two.
		Menu(("unlocked", 2), ("stars1", 2), ("time1", 125));
		Assert.Equal("locked0 locked1 planet2 -", Planets());
		Assert.Equal("gone gone gone gone", GoPlanets());
		Assert.Equal(new[] { false, true, false, false }, menu.stars.Select(s => s.enabled));
		Assert.Equal("rating2", menu.stars[1].texture.name);
		Assert.Equal(new[] { false, true, false, false }, menu.times.Select(t => t.enabled));
		// 125 seconds shows as 02:05.
		Assert.Equal("02:05", menu.times[1].text);
		Assert.Equal(new[] { false, true, false, false }, menu.rewards.Select(r => r.activeSelf));
		Assert.True(menu.rocketRocket.renderer.enabled);
		FliesThenLoads(-0.8f, 1.87f, 4);
	}

	[Fact]
	public void OtherUnlockCasesShowWhatWasReached () {
		Menu();
		Assert.Equal("planet0 - - -", Planets());
		Assert.Equal("on off off off", GoPlanets());
		// A click on a disabled GoPlanet loads nothing; a click on planet 0 loads scene 2 at the
		// end of the click's own frame.
		Run("click 1", "wait 1");
		Assert.Equal(0, Game.level);
		Run("click 0");
		Assert.Equal(2, Game.level);

		Menu(("unlocked", 1));
		Assert.Equal("planet0 planet1 - -", Planets());
		Assert.Equal("gone gone gone gone", GoPlanets());
		Assert.DoesNotContain(true, menu.stars.Select(s => s.enabled));
		Assert.DoesNotContain(true, menu.rewards.Select(r => r.activeSelf));
		FliesThenLoads(-3.47f, -0.8f, 3);

		Menu(("unlocked", 4), ("stars3", 1), ("time1", 61), ("time2", 600), ("time3", 3599));
		Assert.Equal("locked0 locked1 locked2 locked3", Planets());
		Assert.Equal("gone gone gone gone", GoPlanets());
		Assert.Equal("rating1", menu.stars[3].texture.name);
		Assert.Equal(new[] { "01:01", "10:00", "59:59" }, menu.times.Skip(1).Select(t => t.text));
		Assert.Equal(new[] { false, true, true, true }, menu.rewards.Select(r => r.activeSelf));
		// With all four unlocked, the rocket goes from 4.53 to planet 0 at -3.47 and loads scene
		// 6.
		FliesThenLoads(4.53f, -3.47f, 6);
	}

	[Fact]
	public void KeysSaveOrClearProgressAndReload () {
		Menu(("unlocked", 1));
		StartMenuRocket before = menu;
		Run("key 3");
		Assert.NotSame(before, menu);
		Assert.Contains("unlocked=3", File.ReadAllLines("PlayerPrefs.txt"));
		Assert.Equal("locked0 locked1 locked2 planet3", Planets());
		Run("key r");
		Assert.Empty(File.ReadAllLines("PlayerPrefs.txt"));
		Assert.Equal("planet0 - - -", Planets());
		Assert.Equal("on off off off", GoPlanets());
	}

	[Fact]
	public void DebugValueUnlocksAllAndClickLoadsThatPlanet () {
		Menu(("unlocked", 999), ("stars2", 3), ("time3", 59));
		Assert.Equal("planet0 planet1 planet2 planet3", Planets());
		Assert.Equal("on on on on", GoPlanets());
		Assert.Equal("rating3", menu.stars[2].texture.name);
		Assert.Equal(new[] { "00:00", "00:00", "00:59" }, menu.times.Skip(1).Select(t => t.text));
		Assert.Equal(new[] { false, true, true, true }, menu.rewards.Select(r => r.activeSelf));
		Run("wait 1");
		Assert.Equal(Vector3.zero, menu.rocket.position);
		Run("click 2");
		Assert.Equal(4, Game.level);
	}

	[Fact]
	public void RewardsShowYesOnlyPastTheirEdges () {
		Menu(("unlocked", 999), ("time1", 119), ("fuel1", 11), ("QuestItem1", 1), ("time2", 120), ("fuel2", 10), ("QuestItem2", 2));
		Assert.Equal("clock_yes orb_yes collectible_yes", Icons(1));
		Assert.Equal("clock_no orb_no collectible_no", Icons(2));
		Assert.Equal("clock_no orb_no collectible_no", Icons(3));
	}
}
