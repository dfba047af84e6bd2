/*
 * Checks game rules at their edges: reloading with a small reserve, the reward for each level's
 * goal, and waypoints that answer only their own enemy.
 */
using UnityEngine;
using Xunit;

public class Rules : Play {

	[Fact]
	public void ReloadKeepsLoadedRoundsAndNeedsAReserve () {
		Host.Load(1);
		// A clip of 5 and a reserve of 3 reload to 8 and 0; with no reserve left, R starts no
		// reload.
		player.currentAmmo = 5;
		player.maxAmmo = 3;
		Run("key R", "wait 50");
		Assert.Equal(8, player.currentAmmo);
		Assert.Equal(0, player.maxAmmo);
		Run("key R");
		Assert.False(player.reloading);
	}

	[Theory]
	[InlineData(1, "Ni")]
	[InlineData(2, "San")]
	[InlineData(3, "2")]
	public void GoalUnlocksTheNextLevelAndUndetectableOnlyWhenUnseen (int level, string unlock) {
		Host.Load(level);
		Goal.detected = level == 2;
		Run("walk -20 0", "walk 0 70", "walk 20 0");
		Assert.Equal(level == 2 ? 0 : 1, PlayerPrefs.GetInt("1"));
		Assert.Equal(level != 3, Shown.Contains("button: Quit"));
		Run("click " + (level == 3 ? "Continue" : "Quit"));
		Assert.Equal(1, PlayerPrefs.GetInt(unlock));
		Assert.Equal(level == 3 ? 4 : 0, Application.loadedLevel);
	}

	[Fact]
	public void WaypointsAdvanceOnlyForTheirEnemy () {
		Host.Load(1);
		// Ends on Enemy A's first waypoint at (-6, 30).
		Run("walk -6 30");
		Assert.Equal(0, Find<Enemy>("Enemy A").currentWaypoint);
	}
}
