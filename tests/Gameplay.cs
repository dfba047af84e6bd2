/*
 * Plays the game through Host.Run commands and checks what the GUI drew, the saved PlayerPrefs
 * values, and the state of players and enemies. Each test loads a level with Host.Load, which runs
 * two frames. Walking and other commands then advance the frames themselves, and Until steps
 * frames until a condition holds. Positions are worked from the level layout, where the player
 * starts at (0, 1, 0) facing +z and Enemy A guards z 30.
 */
using UnityEngine;
using Xunit;

public class Gameplay : Play {

	[Fact]
	public void TitleStartsTheGameAndQuits () {
		Host.Load(0);
		Run("click Start Game");
		Assert.Equal(1, Application.loadedLevel);
		// Start Game changed the level, so the title is reloaded before trying Quit Game.
		Host.Load(0);
		Run("click Quit Game");
		Assert.True(Application.ended);
	}

	[Fact]
	public void LevelSelectOffersUnlockedLevels () {
		Host.Load(0);
		Run("click Choose Level");
		Assert.Contains("button: Level 1\nbox: Level 2\nbox: Level 3\nbutton: Return", Shown);
		Run("click Return");
		Assert.Contains("window: Stealth", Shown);
		// Setting Ni turns Level 2 from a box into a button that can be clicked.
		PlayerPrefs.SetInt("Ni", 1);
		Run("click Choose Level", "click Level 2");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void AchievementsShowSavedProgressCapped () {
		// Key 0 counts headshots, as the shooting test shows, so seven saved headshots are shown
		// capped at 5/5.
		PlayerPrefs.SetInt("0", 7);
		PlayerPrefs.SetInt("2", 1);
		Host.Load(0);
		Run("click Achievements");
		Assert.Contains("Boom Headshot!: Score 5 headshots. (5/5)\nbox: Undetectable: Complete a level without being detected. (0/1)\nbox: Stealth Expert: Beat the game. (1/1)", Shown);
		Run("click Return");
		Assert.Contains("window: Stealth", Shown);
	}

	[Fact]
	public void TitleShowsCredits () {
		Host.Load(0);
		Run("click Credits");
		Assert.Contains("window: Credits\nbox: Happy Birthday Gartatia!", Shown);
		Run("click Return");
		Assert.Contains("window: Stealth", Shown);
	}

	[Fact]
	public void HudShowsHealthAmmoAndObjective () {
		Host.Load(1);
		// The two frames of Load leave exactly one HUD draw in GUI.drawn.
		Assert.Equal("label: +\nbox: Advance to the waypoint to beat the level\nbox: \nbox: Health: 100/100\nbox: Max Ammo: 24\nbox: Current Ammo: 12", Shown);
	}

	[Fact]
	public void ShotsHurtTheBodyAndKillByTheHead () {
		Host.Load(1);
		Enemy a = Find<Enemy>("Enemy A");
		// Detours out to x -20 to reach z 30, level with Enemy A; look 9 then turns 90 degrees to
		// face it.
		Run("walk -20 0", "walk 0 30", "look 9 0");
		Shoot(a.transform.position);
		Assert.InRange(a.currentHealth, 66, 75);
		Assert.True(a.seek);
		Assert.Equal(11, player.currentAmmo);
		Shoot(a.transform.position + new Vector3(0, 1.4f, 0));
		Assert.True(a.isDead);
		Assert.Equal(1, PlayerPrefs.GetInt("0"));
	}

	[Fact]
	public void ReloadRefillsTheClipFromTheReserve () {
		Host.Load(1);
		// Turned 90 degrees left, one shot leaves 11 rounds. A one-second reload refills the clip
		// to 12 from the reserve of 24, leaving 23. Holding fire then empties the clip, and the
		// second reload takes 12 more, leaving 11.
		Run("look -9 0", "hold 0", "release 0", "key R", "wait 50");
		Assert.Equal(12, player.currentAmmo);
		Assert.Equal(23, player.maxAmmo);
		Run("hold 0");
		Until(() => player.reloading);
		Run("release 0", "wait 50");
		Assert.Equal(12, player.currentAmmo);
		Assert.Equal(11, player.maxAmmo);
	}

	[Fact]
	public void AimingZoomsAndSlowsTheMouse () {
		Host.Load(1);
		Run("hold 1", "wait 10");
		// Ten frames of holding button 1 bring the field of view from 60 down to 40.
		Assert.InRange(Camera.main.fieldOfView, 40, 40.1f);
		Assert.Equal(5, player.mouseX.sensitivityX);
		Assert.Equal(5, player.mouseY.sensitivityY);
	}

	[Fact]
	public void XRayMakesTheWallAheadInvisible () {
		Host.Load(1);
		Renderer wall = Find<Renderer>("Wall");
		// With the player at the origin, the wall at (-8, 27) lies atan(8 / 27), about 16.5
		// degrees, to the left, so look -1.65 aims at it.
		Run("look -1.65 0");
		Assert.Same(player.wall, wall.material);
		Run("key Q");
		Assert.Same(player.invis, wall.material);
		Run("key Q");
		Assert.Same(player.wall, wall.material);
	}

	[Fact]
	public void MouseTurnsThePlayerAndTiltsTheCameraWithinSixty () {
		Host.Load(1);
		Run("look 9 10");
		// Nine units turn the player 90 degrees, so forward points along +x. Ten units would tilt
		// the camera 100 degrees, but 0.866 is sin 60, the limit.
		Assert.Equal(1, player.transform.forward.x, 3);
		Assert.Equal(0.866f, Camera.main.transform.forward.y, 3);
	}

	[Fact]
	public void EnemiesPatrolBetweenTheirWaypoints () {
		Host.Load(1);
		Enemy a = Find<Enemy>("Enemy A");
		Until(() => a.currentWaypoint == 1);
		Assert.InRange(a.transform.position.x, -7, -5);
		Until(() => a.currentWaypoint == 0);
		Assert.InRange(a.transform.position.x, 5, 7);
	}

	[Fact]
	public void EnemiesSeekAPlayerInTheirDetectorAndSight () {
		Host.Load(1);
		Enemy a = Find<Enemy>("Enemy A");
		Run("walk -11 0", "walk 0 24");
		Until(() => a.found);
		Assert.False(a.seek);
		Run("walk -6 0");
		Assert.False(a.found);
		Run("walk 17 -2");
		Assert.True(a.seek);
		Run("walk 0 -22");
		Assert.True(a.found);
	}

	[Fact]
	public void SeekingEnemiesCloseInAndFire () {
		Host.Load(1);
		Enemy a = Find<Enemy>("Enemy A");
		// Backing off to z -10 puts the player at least 40 units from Enemy A, so the shot alerts
		// it from beyond 30.
		Run("walk 0 -10");
		Shoot(a.transform.position);
		Assert.True(Goal.detected);
		Assert.True(Vector3.Distance(a.transform.position, player.transform.position) > 30);
		Until(() => player.currentHealth < 100);
		Assert.InRange(player.currentHealth, 61, 70);
		Assert.True(Vector3.Distance(a.transform.position, player.transform.position) < 30);
		Assert.True(Vector3.Distance(a.transform.position + a.transform.forward, player.transform.position) < Vector3.Distance(a.transform.position, player.transform.position) - 0.9f);
		Until(() => a.maxAmmo == 12);
		Assert.Equal(12, a.currentAmmo);
	}

	[Fact]
	public void DeadEnemiesStopAndTheirLightFades () {
		Host.Load(1);
		Enemy a = Find<Enemy>("Enemy A"), b = Find<Enemy>("Enemy B");
		Run("walk -20 0", "walk 0 30", "look 9 0");
		Shoot(a.transform.position + new Vector3(0, 1.4f, 0));
		Vector3 at = a.transform.position;
		Run("wait 20");
		Assert.Equal(at, a.transform.position);
		Assert.Equal(0, a.sign.intensity);
		Until(() => b.seek);
	}

	[Fact]
	public void DeadPlayersRetryOrQuit () {
		Host.Load(1);
		// At z 22 the player's box just overlaps Enemy A's detector, which reaches down to z 21.5
		// for a box 1 unit deep.
		Run("walk 0 22");
		Until(() => player.isDead);
		Assert.Contains("window: Mission Failed\nbox: You are dead.", Shown);
		Run("click Retry");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(100, player.currentHealth);
		Run("walk 0 22");
		Until(() => player.isDead);
		Run("click Quit");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheGoalCompletesTheLevel () {
		Host.Load(1);
		// The detour to x -20 clears both guards' detectors and the wall before the player turns
		// into the goal box at (0, 70).
		Run("walk -20 0", "walk 0 70", "walk 20 0");
		Assert.Contains("window: Level Complete", Shown);
		Assert.Equal(1, PlayerPrefs.GetInt("1"));
		Run("click Continue");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("Ni"));
	}

	[Fact]
	public void EscapePausesAndAsksBeforeQuitting () {
		Host.Load(1);
		// Holding fire while paused spends no ammo.
		Run("key Escape", "hold 0");
		Assert.Contains("window: Options Menu", Shown);
		Assert.Equal(12, player.currentAmmo);
		Run("release 0", "click Return to Game");
		Assert.DoesNotContain("window", Shown);
		Run("key Escape", "click Quit Game");
		Assert.Contains("window: Do You Want to Quit?", Shown);
		Assert.False(Application.ended);
		Run("click Cancel Quit");
		Assert.Contains("window: Options Menu", Shown);
		// The confirm window's button carries the same label, so the second click quits.
		Run("click Quit Game", "click Quit Game");
		Assert.True(Application.ended);
		// Frames stop while Application.ended is set, so it is cleared before loading again.
		Application.ended = false;
		Host.Load(1);
		Run("key Escape", "click Return to Title Screen");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void CreditsLevelCongratulatesThenReturns () {
		Host.Load(4);
		Assert.Contains("window: Congratulations", Shown);
		Run("click Continue to Credits");
		Assert.Contains("window: Credits", Shown);
		Run("click Return to Main Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void ObjectiveMarkerFollowsTheGoalOnScreen () {
		Host.Load(1);
		Transform marker = Find<Transform>("Objective");
		Assert.Equal(0.5f, marker.position.x, 3);
		Assert.InRange(marker.position.y, 0.5f, 0.55f);
		Run("look 9 0");
		Assert.Equal(0.05f, marker.position.x, 3);
		Run("look 9 0");
		Assert.Equal(1, marker.position.z, 3);
	}

	[Fact]
	public void ProjectilesFlyUntilTheyTouchABoxOrTimeOut () {
		Host.Load(1);
		Run("look -9 3", "hold 0", "release 0");
		Transform p = Find<Transform>("Projectile");
		float x = p.position.x;
		Run("wait 20");
		// Twenty frames are 0.4 seconds, so the projectile has flown along -x faster than 37.5
		// units a second.
		Assert.True(p.position.x < x - 15);
		Run("wait 40");
		Assert.Null(Engine.scene.Find(g => g.name == "Projectile"));
		Host.Load(1);
		// Aimed at the wall about 17 degrees to the left, the projectile disappears within 30
		// frames.
		Run("look -1.7 3", "hold 0", "release 0", "wait 30");
		Assert.Null(Engine.scene.Find(g => g.name == "Projectile"));
	}

	[Fact]
	public void UnitsKeepHealthInBoundsAndGainClips () {
		Unit u = new GameObject("Unit").AddComponent<Unit>();
		u.ModifyHealth(50);
		Assert.Equal(100, u.currentHealth);
		u.ModifyHealth(-150);
		Assert.Equal(0, u.currentHealth);
		Assert.True(u.isDead);
		u.ModifyHealth(20);
		Assert.Equal(0, u.currentHealth);
		u.ModifyAmmo();
		// The 36 matches the HUD's starting 24 plus one clip of 12.
		Assert.Equal(36, u.maxAmmo);
	}
}
