/*
 * Plays the game end to end: each test loads a scene with chosen saves, drives it with console
 * command lines such as click, touch, release, slide, type and wait, and then reads the game's
 * singletons, the saved prefs, the recorded Analytics events, the debug log and the recorded GUI
 * draws. The helpers build on one another: StartRun loads GameScene and begins a run, Spawn places
 * one enemy through the Spawner, and Until advances time in small steps while polling a condition.
 * Because the managers and the engine's records are static, each test loads its scene afresh
 * rather than reusing another test's scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using DarkTonic.MasterAudio;
using SmartLocalization;
using UnityEngine.UI;
using MELVANIA.Enemy;
using MELVANIA.Gun;
using MELVANIA.Enums;
using MELVANIA.Managers;
using MELVANIA.Misc;
using MELVANIA.Pickup;
using MELVANIA.Spell;
using Xunit;

namespace Melvania.Tests
{
	/// <summary>
	/// One test per game job of SPEC §2 (J1-J21): each starts a scene through the host's builders,
	/// plays it with the host's commands and checks the game's own state.
	/// </summary>
	public class GameJobTests
	{
		// ---------- helpers ----------

		/// <summary>GameScene with these saves, a run started on ship `ship`; the wave spawner is
		/// switched off unless `waves`, so a test places its own enemies.</summary>
		static void StartRun(string prefs = "", int ship = 1, bool waves = false)
		{
			// The click on BattleOrBuy plus the ship number starts the run only for an owned ship;
			// for a locked ship it buys instead (J3), so callers pass prefs that unlock any ship
			// other than 1.
			Game.Load("GameScene", prefs);
			Spawner.instance.enabled = waves;
			Game.Do("click BattleOrBuy" + ship);
		}

		/// <summary>Active scene objects carrying a T.</summary>
		static List<T> All<T>()
		{
			// Only objects active in the hierarchy count, so pooled objects that were switched
			// off, such as spent bullets, are left out; the order follows Engine.Objects.
			return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>())
				.Where(c => c != null).ToList();
		}

		/// <summary>Spawns one enemy of the named kind through the Spawner (single formation) on a spline.</summary>
		static EnemyController Spawn(string enemy, int spline)
		{
			Spawner sp = Spawner.instance;
			sp.DirectSpawn(sp.formations[0], sp.enemies.Find(e => e.name == enemy), sp.splines[spline]);
			// The new enemy is taken to be the last active EnemyController, which holds only if
			// spawning appends it to the end of the scene list.
			return All<EnemyController>().Last();
		}

		/// <summary>Runs the game in 0.05 s steps until done() or the time is up; returns done().</summary>
		static bool Until(System.Func<bool> done, float seconds)
		{
			// done() is checked before each 0.05 s step, so a condition that is already true costs
			// no time; the last call decides the result even when time ran out, so Until(c, 1f)
			// runs at most about 20 steps.
			for (float t = 0f; t < seconds && !done(); t += 0.05f)
				Game.Do("wait 0.05");
			return done();
		}

		static bool Sent(string eventLine)
		{
			// Matches a whole recorded line, so eventLine must list every key=value pair in the
			// order the game sent them, for example "Feedback {Feedback=More ships, please}".
			return Analytics.Events.Contains("Analytics: " + eventLine);
		}

		/// <summary>
		/// These shortcuts are read afresh on each use, so after a scene reload they give the new
		/// scene's instances.
		/// </summary>
		static MainMenuManager Menu { get { return MainMenuManager.instance; } }
		static GameManager Gm { get { return GameManager.instance; } }
		static RunManager Rm { get { return RunManager.instance; } }
		static ScoreManager Sm { get { return ScoreManager.instance; } }
		static MELVANIA.Player.PlayerController Player { get { return RunManager.instance.playerController; } }

		// ---------- J1-J21 ----------

		[Fact]
		public void J1_LaunchLoadsTutorialThenGameSceneAndKeepsManagers()
		{
			Game.Load("Loading");
			// Each 0.02 s step moves the LoadingShip image 240 pixels, so the second check expects
			// 480; without SawTutorial the next scene is Tutorial.
			Assert.Contains("image LoadingShip: fill 1 at 240,0", Game.Do("wait 0.02", "show"));
			Assert.Contains("image LoadingShip: fill 1 at 480,0", Game.Do("wait 0.02", "show"));
			Game.Do("wait 0.1");
			Assert.Equal("Tutorial", Engine.ActiveScene);

			Game.Load("Loading", "SawTutorial=1");
			// The managers are captured before the switch to GameScene and compared by reference
			// afterwards, so the check passes only if the same instances survive the scene load.
			Object[] kept = { AnalyticsManager.instance, AdsManager.instance, SocialManager.instance,
				AchievementManager.instance, FontsManager.instance, IAPManager.instance };
			Game.Do("wait 0.2");
			Assert.Equal("GameScene", Engine.ActiveScene);
			Assert.Equal(kept, new Object[] { AnalyticsManager.instance, AdsManager.instance, SocialManager.instance,
				AchievementManager.instance, FontsManager.instance, IAPManager.instance });
			// Also rules out both arrays holding only destroyed or missing managers and comparing
			// equal for that reason.
			Assert.All(kept, m => Assert.True(m != null));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void J2_MainMenuShowsSavesAndOpensEveryPanel()
		{
			Game.Load("GameScene", "Coins=250,Highscore=900,Ship2=1");
			Game.Do("wait 0.1");
			Assert.Equal("250", Menu.coinsText.text);
			Assert.Equal("900", Menu.highscoreText.text);
			// Ship2=1 marks ship 2 as owned, so its buy button is hidden while ship 3's stays
			// visible.
			Assert.False(Menu.buyShip2.activeSelf);
			Assert.True(Menu.buyShip3.activeSelf);
			var panels = new (string, GameObject)[] { ("Settings", Menu.mainScreenSettingCanvas), ("Shop", Menu.shopMenuCanvas),
				("Wiki", Menu.wikiCanvas), ("News", Menu.newsCanvas), ("Credits", Menu.creditsCanvas), ("Feedback", Menu.feedbackCanvas) };
			// Each panel has Open and Close buttons named after it; both states are checked, and
			// the panel's name is reported if either fails.
			foreach (var (name, canvas) in panels)
			{
				Game.Do("click " + name + "Open");
				Assert.True(canvas.activeSelf, name);
				Game.Do("click " + name + "Close");
				Assert.False(canvas.activeSelf, name);
			}
			// Two steps right and one left leave the scrollbar one step along, which the test
			// expects at 1/9, to four decimals.
			Game.Do("click ShipScrollRight", "click ShipScrollRight", "click ShipScrollLeft");
			Assert.Equal(1f / 9f, Menu.shipScrollbar.value, 4);
		}

		[Fact]
		public void J3_BuyingALockedShipUnlocksItAndSpendsItsCost()
		{
			Game.Load("GameScene", "Coins=600");
			Game.Do("click BattleOrBuy2");
			// 600 coins less ship 2's price leave 100, so ship 2 costs 500; the save, the menu
			// text and the analytics funnel must agree, and buying does not start a run.
			Assert.Equal(100, Gm.coins);
			Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
			Assert.Equal(1, PlayerPrefs.GetInt("Ship2"));
			Assert.Equal("100", Menu.coinsText.text);
			Assert.False(Menu.buyShip2.activeSelf);
			Assert.True(Sent("ShipPurchasedFunnel {shipID=2}"));
			Assert.False(Rm.inRun);
		}

		[Fact]
		public void J4_StartingARunEquipsTheShipAndShowsTheHud()
		{
			// Cleared first so the final check proves that starting the run set the playlist to
			// Game.
			MasterAudio.OnlyPlaylistController.CurrentPlaylist = null;
			StartRun("Ship3=1", 3);
			Game.Do("wait 1.1");
			Assert.False(Menu.mainMenuManagerCanvas.activeSelf);
			Assert.True(Menu.inGameMenuCanvas.activeSelf);
			var sw = Player.playerGunAndSpellSwapper;
			// Ship 3 carries a Shotgun main gun, a GrenadeLauncher side gun and the EMPBlast and
			// ProtectiveShield spells; the gun arrays are indexed by enum value.
			Assert.True(sw.mainGuns[(int)MainGunType.Shotgun].gameObject.activeSelf);
			Assert.True(sw.sideGuns[(int)SideGunType.GrenadeLauncher].gameObject.activeSelf);
			Assert.Equal(new[] { SpellType.EMPBlast, SpellType.ProtectiveShield }, new[] { sw.currentSpell1.spellType, sw.currentSpell2.spellType });
			Assert.Equal(0.3f * 0.95f, Player.playerMovement.speed, 4);   // ship 3 sails at 95% of ship 0
			Player.EnemyBulletHit(60f);
			Assert.Equal(50f, Player.HealthPercentage, 3);                   // 120% of ship 0's 100 health
			// The score shows eight zero-padded digits; a run begins at 5 points, as J19's
			// runScore=5 also records.
			Assert.Equal("00000005", GameGUIManager.instance.scoreText.text);
			Assert.Equal("Stage 1 Start!", GameGUIManager.instance.messageText.text);
			Assert.Equal("Game", MasterAudio.OnlyPlaylistController.CurrentPlaylist);
		}

		[Fact]
		public void J5_HoldingATouchSteersTheShipWithinTheMiddleOfTheScreen()
		{
			StartRun();
			Transform ship = Player.transform, model = Player.playerMovement.playerModel;
			// The touch is at the top-right corner of the 1080 by 1920 screen; 0.2 s in, the ship
			// is still sliding toward it.
			Game.Do("touch 1080 1920", "wait 0.2");
			Assert.True(Vector3.Angle(model.rotation * Vector3.up, Vector3.up) > 1f);          // banks while sliding right
			Vector3 at = ship.position;
			Game.Do("release", "wait 0.5");
			// With no touch held the ship must not drift at all, since the check is exact with no
			// tolerance.
			Assert.Equal(at, ship.position);
			Assert.True(Vector3.Angle(model.rotation * Vector3.up, Vector3.up) < 0.1f);        // level again
			Game.Do("touch 1080 1920", "wait 1.5");
			Assert.Equal(5.625f, ship.position.x, 2);                       // screen x 972 = 90% of 1080
			Assert.Equal(14f, ship.position.z, 2);                          // screen y 1728 = 90% of 1920
		}

		[Fact]
		public void J6_SpawnerSendsWavesThatLeaveAtTheEndOfTheirSpline()
		{
			StartRun(waves: true);
			Rm.playerGunTimeScale = 0f;                          // the player stays out of the fight:
			Player.GetComponent<Collider>().enabled = false;     // no shots, no ramming
			Game.Do("wait 1");
			// The first active leader after 1 s; its follower may fill the centre, right or left
			// slot, whichever the formation uses.
			EnemyFormationLeader leader = All<EnemyFormationLeader>().First();
			EnemyController follower = leader.formationFollowerCenter ?? leader.formationFollowerRight ?? leader.formationFollowerLeft;
			Vector3 from = leader.transform.position;
			// gap is the leader-to-follower distance at the start, compared again after 0.5 s with
			// 0.5 units of slack.
			float gap = Vector3.Distance(follower.transform.position, from);
			Game.Do("wait 0.5");
			Assert.True(Spawner.instance.currentScreenRating > 0f);
			Assert.True(Vector3.Distance(leader.transform.position, from) > 1f);     // the leader rides its spline
			Assert.InRange(Vector3.Distance(follower.transform.position, leader.transform.position) - gap, -0.5f, 0.5f); // the follower keeps its place
			// Polls for up to 20 s; the leader and its follower must both be gone at the end of
			// the spline, with no kills counted because the player never fired or rammed.
			Assert.True(Until(() => leader == null, 20f));
			Assert.True(follower == null);
			Assert.Equal(0, Sm.enemiesKilled);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void J6_AnIslandLeavesThePlayerAPassageOnOneSide()
		{
			StartRun();
			IslandController prefab = Spawner.instance.enemies.Find(e => e.name == "Island").GetComponent<IslandController>();
			// Changes the prefab itself, so every island spawned later in this test uses scale 1
			// and needs a 6-unit passage.
			prefab.minScale = prefab.maxScale = 1f;
			prefab.minPlayerPassageWidth = 6f;                  // wider than either side of a centred island
			prefab.minIslandAppearWidth = 1f;
			for (int n = 0; n < 20; n++)
			{
				Spawn("Island", 0);
				Transform island = Spawner.instance.lastSpawnedIslandTransform, leader = All<EnemyFormationLeader>().Last().transform;
				// offset is the island's sideways distance from the leader along the leader's
				// right axis, positive to the right.
				float offset = Vector3.Dot(island.position - leader.position, leader.right);
				float half = prefab.screenWidth / 2;
				// Left passage runs from the screen edge at -half to the island's left side at
				// offset - leftExtend; right passage runs from offset + rightExtend to half. With
				// half 5, offset -3 and both extends 1, the gaps are 1 and 7, so the check passes.
				Assert.True(offset - prefab.leftExtend + half >= 6f || half - (offset + prefab.rightExtend) >= 6f, "offset " + offset);
			}
		}

		[Fact]
		public void J7_GunsTradeBulletsWithAnEnemyUntilItDiesAndExplodes()
		{
			StartRun();
			Rm.playerGunTimeScale = 0f;                          // guns held: the fighter's burst reaches the ship
			EnemyController fighter = Spawn("EnemyFighter", 0);
			// One kill-streak step is expected to show as 1X once the fighter's burst has landed.
			Sm.IncreaseKillStreak();
			Assert.True(Until(() => Player.HealthPercentage < 100f, 3f));
			// The burst's first hit takes 5 of 100, the same as one enemy bullet in the
			// pooled-bullet test.
			Assert.Equal(95f, Player.HealthPercentage);
			Assert.True(GameGUIManager.instance.playerHurt.activeSelf);
			Assert.Equal("1X", GameGUIManager.instance.streakText.text);
			// With the guns back at full rate, the fighter must die within 1 s, count as one kill
			// and leave its explosion in the scene listing.
			Rm.playerGunTimeScale = 1f;
			Assert.True(Until(() => fighter == null, 1f));
			Assert.Equal(1, Sm.enemiesKilled);
			Assert.Contains("ExplosionEnemyDeath", Game.Do("show"));
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void J7_HomingRocketsTurnToTheShipAndHurtItOnlyWithinTheirBlastRadius()
		{
			StartRun();
			Rm.playerGunTimeScale = 0f;
			// The rocket starts at x 4, z 8 heading down the screen with a 2-unit blast.
			EnemyRocketController rocket = Rocket(new Vector3(4f, 0f, 8f), 2f);
			Game.Do("wait 0.3");
			Assert.True(rocket.transform.forward.x < -0.1f);                 // launched straight down, now heading for the ship
			Assert.True(Until(() => !rocket.gameObject.activeSelf, 5f));
			// The blast takes 10 of the ship's 100 health.
			Assert.Equal(90f, Player.HealthPercentage);                        // blew up within 2 units of the ship
			rocket = Rocket(new Vector3(0f, 0f, 4f), 0.1f);
			Assert.True(Until(() => !rocket.gameObject.activeSelf, 2f));
			Assert.Equal(90f, Player.HealthPercentage);                        // blast too small to reach it
		}

		[Fact]
		public void J7_PooledEnemyBulletsAndBombsLiveTheirWholeNewLifetime()
		{
			StartRun();
			// A pooled bullet started at z 1 and heading down the screen, toward the ship.
			EnemyBulletController bullet = Pooler.instance.GetBullet(BulletType.EnemyType1).GetComponent<EnemyBulletController>();
			bullet.Init(new Vector3(0f, 0f, 1f), -Vector3.forward, 5f, 8f, 1f);
			Game.Do("wait 0.3");                                              // hits the ship: back to the pool
			Assert.Equal((95f, false), (Player.HealthPercentage, bullet.gameObject.activeSelf));
			// The pool hands back this same object, so the next Init restarts an already used
			// bullet.
			Assert.Same(bullet.gameObject, Pooler.instance.GetBullet(BulletType.EnemyType1));
			// Sent away from the ship, the reused bullet must still be active after 1 s, which
			// shows Init gave it a fresh life.
			bullet.Init(new Vector3(4f, 0f, 8f), Vector3.forward, 5f, 0f, 5f);
			Game.Do("wait 1");
			Assert.True(bullet.gameObject.activeSelf);

			EnemyDropBombController bomb = Pooler.instance.GetBullet(BulletType.EnemyDropBomb1).GetComponent<EnemyDropBombController>();
			// These are set on the pooled bomb before Init, so this flight takes 1 s.
			bomb.startingScale = 3f;
			bomb.endScale = 1f;
			bomb.flightTime = 1f;
			bomb.Init(new Vector3(4f, 0f, 8f), Vector3.forward, 5f, 0f, 1.5f);
			Game.Do("wait 1.1");                                              // exploded: back to the pool
			Assert.False(bomb.gameObject.activeSelf);
			Assert.Same(bomb.gameObject, Pooler.instance.GetBullet(BulletType.EnemyDropBomb1));
			// Reused with 5 in place of 1.5 as Init's last argument, it must still be active 0.6 s
			// later.
			bomb.Init(new Vector3(4f, 0f, 8f), Vector3.forward, 5f, 0f, 5f);
			Game.Do("wait 0.6");
			Assert.True(bomb.gameObject.activeSelf);
		}

		/// <summary>
		/// Used by the rocket test: takes a rocket from the pool, starts it heading down the
		/// screen, then sets its blast radius and slerpFactor.
		/// </summary>
		static EnemyRocketController Rocket(Vector3 position, float radius)
		{
			EnemyRocketController r = Pooler.instance.GetBullet(BulletType.EnemyRocket1).GetComponent<EnemyRocketController>();
			r.Init(position, -Vector3.forward, 10f, 4f, 10f);
			r.explosionRadius = radius;
			r.slerpFactor = 0.05f;
			return r;
		}

		[Fact]
		public void J8_PickupsReachingTheShipPayCoinsHealAndSwapTheGun()
		{
			StartRun();
			// Health drops to half first, so the 60-point heal can be checked against the 100%
			// cap.
			Player.EnemyBulletHit(50f);
			DropsManager.instance.DropCoinOnly(new Vector3(0f, 0f, 3f), 2, 2);
			GameObject health = Pooler.instance.GetPickup(PickupType.Health);
			health.transform.position = new Vector3(0f, 0f, 3f);
			health.GetComponent<PickupHealth>().Init(60);
			GameObject crate = Pooler.instance.GetPickup(PickupType.MainGunPart);
			crate.transform.position = new Vector3(0f, 0f, 5f);
			crate.GetComponent<PickupPart>().PartInit(MainGunType.Sniper, SideGunType.None, SpellType.None);
			Game.Do("wait 2");
			// Collecting 6 from two coins means each is worth 3.
			Assert.Equal(6, Sm.coinsCollected);                               // two coins
			Assert.Equal(100f, Player.HealthPercentage);                      // 50 + 60, capped
			var guns = Player.playerGunAndSpellSwapper.mainGuns;
			Assert.True(guns[(int)MainGunType.Sniper].gameObject.activeSelf);
			// The Sniper replaces the starting AssaultGun rather than running beside it.
			Assert.False(guns[(int)MainGunType.AssaultGun].gameObject.activeSelf);
		}

		[Fact]
		public void J9_ReleasingOpensTheSpellPanelAndBothSpellsCast()
		{
			StartRun();
			// A touch and release at the centre of the screen opens the spell panel.
			Game.Do("touch 540 960", "release");
			SpellUIController ui = SpellUIController.instance;
			var sw = Player.playerGunAndSpellSwapper;
			Assert.True(ui.canvas.activeSelf);
			Assert.Same(sw.currentSpell1.spellIcon, ui.spell1Image.overrideSprite);
			Assert.Same(sw.currentSpell2.spellIcon, ui.spell2Image.overrideSprite);
			// The panel sits 6% of the 1920-pixel height, 115.2 pixels, above the ship's screen
			// point, within one pixel.
			Assert.Equal(Camera.main.WorldToScreenPoint(Player.transform.position).y + 1920 * 0.06f, ui.spellPanelTransform.anchoredPosition.y, 1);
			Game.Do("click Spell1");                                         // EMP freeze
			Assert.Equal(0f, Rm.enemyMovementTimeScale);
			Game.Do("touch 540 960", "release", "click Spell2");             // protective shield
			var shield = (ProtectiveShield)sw.currentSpell2;
			Assert.True(shield.shieldCollider.enabled && shield.shieldModel.activeSelf);
			// 3.1 s outlasts the 3 s freeze; 3.2 s after the cast, a 20 s cooldown has 16.8 s
			// left, which the text must show as 16.
			Game.Do("wait 3.1", "touch 540 960", "release", "wait 0.1");
			Assert.Equal(1f, Rm.enemyMovementTimeScale);                     // unfrozen after 3 s
			Assert.Equal("16", ui.spell1CooldownText.text);                  // 20 s cooldown
		}

		[Fact]
		public void J9_ReflectiveShieldEmpBlastAndBulletTimeActOnEnemies()
		{
			StartRun("Ship5=1", 5);                                            // reflective shield, EMP blast
			Rm.playerGunTimeScale = 0f;
			Game.Do("touch 540 960", "release", "click Spell1");
			EnemyBulletController bullet = Pooler.instance.GetBullet(BulletType.EnemyType1).GetComponent<EnemyBulletController>();
			// The bullet starts at z 4 heading toward the ship; after 1 s it must be heading up
			// the screen, with health untouched.
			bullet.Init(new Vector3(0f, 0f, 4f), -Vector3.forward, 10f, 8f, 5f);
			Game.Do("wait 1");
			Assert.True(bullet.transform.forward.z > 0.9f);                   // turned back
			Assert.Equal(100f, Player.HealthPercentage);

			EnemyController near = Spawn("EnemyGunship", 0);
			// The first gunship must come closer than z 8 before the second is spawned on spline
			// 1; the blast must take 50 from the near one and leave the far one whole.
			Assert.True(Until(() => near.transform.position.z < 8f, 5f));
			EnemyController far = Spawn("EnemyGunship", 1);
			Game.Do("touch 540 960", "release", "click Spell2", "wait 1");
			Assert.Equal((near.maxHealth - 50f, far.maxHealth), (near.CurrentHealth, far.CurrentHealth));

			// A second StartRun reloads GameScene, so Rm and Player now refer to the new run.
			StartRun("Ship2=1", 2);                                            // bullet time
			Game.Do("touch 540 960", "release", "click Spell1");
			// Bullet time slows all three enemy time scales to 0.4, and they return to 1 after
			// about 4 s.
			Assert.Equal(new[] { 0.4f, 0.4f, 0.4f }, new[] { Rm.enemyMovementTimeScale, Rm.enemyGunTimeScale, Rm.enemyBulletTimeScale });
			Game.Do("wait 4.1");
			Assert.Equal(new[] { 1f, 1f, 1f }, new[] { Rm.enemyMovementTimeScale, Rm.enemyGunTimeScale, Rm.enemyBulletTimeScale });
		}

		[Fact]
		public void J10_StayingOnALifeboatRescuesItsCrew()
		{
			StartRun();
			Game.Do("touch 540 1421", "wait 0.6", "release");               // ship to z 10 on the centre lane
			EnemyController boat = Spawn("Lifeboat", 0);
			// The meter must pass 30% while the boat still exists; the boat must then leave within
			// 1 s as a rescue, not a kill.
			Image meter = ((EnemyLifeboatGUI)boat.enemyGUI).radialFill;
			Assert.True(Until(() => meter.fillAmount > 0.3f, 5f));
			Assert.True(boat != null);
			Assert.True(Until(() => boat == null, 1f));
			Assert.Equal(1, Sm.humansRescued);
			Assert.Equal(0, Sm.enemiesKilled);
		}

		[Fact]
		public void J11_PauseResumeExitAndRestart()
		{
			StartRun();
			// Fetched once: Renderer.material keeps returning the same per-renderer copy, so later
			// GetFloat calls see what the game set on it.
			Material water = Rm.waterRenderer.material;
			OceanScroller ocean = Rm.waterBaseRenderer.GetComponent<OceanScroller>();
			Game.Do("wait 0.5", "click Pause");
			Assert.True(Rm.paused && Menu.pauseMenuCanvas.activeSelf && !Rm.wake.activeSelf);
			// Pause sets to zero the enemy movement, enemy gun and player gun time scales, the
			// ocean scroll speed and the water's _UPanSpeed.
			Assert.Equal(new[] { 0f, 0f, 0f, 0f, 0f }, new[] { Rm.enemyMovementTimeScale, Rm.enemyGunTimeScale, Rm.playerGunTimeScale, ocean.speed, water.GetFloat("_UPanSpeed") });
			Game.Do("click Resume");
			Assert.True(!Rm.paused && Menu.inGameMenuCanvas.activeSelf && Rm.wake.activeSelf);
			Assert.Equal(new[] { 1f, 1f, 1f, 0.05f, 0.1f }, new[] { Rm.enemyMovementTimeScale, Rm.enemyGunTimeScale, Rm.playerGunTimeScale, ocean.speed, water.GetFloat("_UPanSpeed") });
			Game.Do("click Pause", "click Exit");
			Assert.True(Menu.mainMenuManagerCanvas.activeSelf && !Menu.pauseMenuCanvas.activeSelf && !Rm.inRun);
			// The water offset when the run ended; it must grow once a new run is under way.
			float offset = Rm.waterBaseRenderer.material.mainTextureOffset.y;
			Game.Do("click BattleOrBuy1", "wait 0.5");                        // a new run: the water moves again
			Assert.True(Rm.wake.activeSelf && Rm.waterBaseRenderer.material.mainTextureOffset.y > offset);
			RunManager before = Rm;
			Game.Do("click Pause", "click Restart", "wait 0.1");
			Assert.True(before == null);                                     // GameScene was loaded again
			Assert.True(Menu.mainMenuManagerCanvas.activeSelf && !Rm.inRun);
		}

		[Fact]
		public void J12_DeathOffersARevivalThenTheSummaryBanksTheRun()
		{
			StartRun("Coins=25");
			Game.Do("touch 540 1421", "wait 23", "release");                 // sail to z 10; past the first rank (100 points)
			Player.EnemyBulletHit(100f);
			Assert.True(Menu.deathCanvas.activeSelf);
			// The revival costs 10 of the 25 coins, leaving 15, and must restore full health and
			// put the ship back at the origin.
			Game.Do("click PayCoins");
			Player.EnemyBulletHit(100f);                                     // invulnerable for a moment
			Assert.True(!Menu.deathCanvas.activeSelf && !Rm.paused && Gm.coins == 15);
			Assert.Equal((100f, Vector3.zero), (Player.HealthPercentage, Player.transform.position));
			Sm.CoinPicked(3);
			// 3 coins are picked up in the run; the 3.1 s wait lets the revival's invulnerability
			// run out before the second hit.
			Game.Do("wait 3.1");
			Player.EnemyBulletHit(100f);                                     // the second death: summary
			Game.Do("wait 1.1");
			int score = Sm.CurrentScore;
			Assert.Equal((true, score.ToString(), "3"), (Menu.summaryCanvas.activeSelf, Menu.summaryScore.text, Menu.summaryCoins.text));
			// 28 = 15 left after paying + 3 run coins + 10 for rank 0; with no earlier highscore
			// saved, the run's score becomes the highscore.
			Assert.Equal((15 + 3 + 10, score), (Gm.coins, PlayerPrefs.GetInt("Highscore")));  // run coins + rank 0 reward
			Assert.Contains("PlayGames: score " + score + " to YOUR_LEADERBOARD_ID", Debug.Logged);
			RunManager before = Rm;
			Game.Do("click Continue", "wait 0.1");
			Assert.True(before == null && Menu.mainMenuManagerCanvas.activeSelf);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void J13_TutorialPlaysThroughToGameSceneAndCanBeReplayed()
		{
			Game.Load("Tutorial");
			string[] read = { "wait 1.5", "click InstructionRead" };
			Game.Do(read); Game.Do(read); Game.Do(read);                                         // missions 0-2
			Game.Do("wait 1.5", "touch 233 1114", "wait 1", "touch 847 1114", "wait 1", "release"); // 3: travel points
			Game.Do(read); Game.Do("touch 540 422", "wait 1", "release");                     // 4-5: gun crate
			Game.Do("wait 11", "click InstructionRead", "touch 540 1498", "wait 1", "touch 540 700", "wait 1", "release"); // 6-8
			Game.Do("wait 15", "click InstructionRead", "touch 540 1498", "wait 1", "release", "wait 0.2", "click Spell1"); // 9-12
			Game.Do("wait 1.5", "click InstructionRead", "wait 12.5", "click InstructionRead", "wait 8"); // 13-16: waves, rescue
			Assert.Equal(1, Sm.humansRescued);
			Game.Do("click InstructionRead", "wait 0.1");                                     // 17
			// Exactly nine TutorialStage events, stages 1 to 9 in order; the filter keeps only
			// those lines.
			Assert.Equal(Enumerable.Range(1, 9).Select(i => "Analytics: currentTutorialStage {TutorialStage=" + i + "}"),
				Analytics.Events.Where(e => e.Contains("TutorialStage")));
			Assert.Equal(1, PlayerPrefs.GetInt("SawTutorial"));
			Assert.Equal("GameScene", Engine.ActiveScene);
			// The replay button loads Tutorial again even though SawTutorial is now 1.
			Game.Do("click SettingsOpen", "click ReplayTutorial", "wait 0.1");
			Assert.Equal("Tutorial", Engine.ActiveScene);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void J14_SettingsSetVolumesLanguageAndResetProgress()
		{
			Game.Load("GameScene", "Coins=40");
			Game.Do("click SettingsOpen", "slide SoundScrollbar 0.3", "slide MusicScrollbar 0.6");
			// Each slider sets its MasterAudio level at once and saves it under its own key.
			Assert.Equal(new[] { 0.3f, 0.6f }, new[] { MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistMasterVolume });
			Assert.Equal(new[] { 0.3f, 0.6f }, new[] { PlayerPrefs.GetFloat("SoundVolume"), PlayerPrefs.GetFloat("MusicVolume") });
			Game.Do("click LanguageRight");
			Assert.Equal("hi-IN", LanguageManager.Instance.CurrentlyLoadedCulture.languageCode);
			// After LanguageRight switches to hi-IN, every active AutoTranslate label must show
			// its key's text in that language.
			Assert.All(All<AutoTranslate>(), a => Assert.Equal(LanguageManager.Instance.GetTextValue(a.key), a.GetComponent<Text>().text));
			Text title = All<AutoTranslate>().First(a => a.key == "Settings").GetComponent<Text>();
			// Hindi also changes the font and the size, 38 against English's 32.
			Assert.Equal(("सेटिंग्स", "HindiFont", 38), (title.text, title.font.name, title.fontSize));
			Game.Do("click LanguageLeft");
			Assert.Equal(("Settings", "EnglishFont", 32), (title.text, title.font.name, title.fontSize));
			Game.Do("click ResetProgress");
			Assert.False(PlayerPrefs.HasKey("Coins"));
			// The reset clears the coin save and resets achievement progress, logged as rank 9
			// with progress 0.
			Assert.Contains("PlayGames: achievement ACHIEVEMENT_ID_RANK_9 0", Debug.Logged);
		}

		[Fact]
		public void J15_GoogleConnectTogglesSignInAndOpensTheScreens()
		{
			Game.Load("GameScene");
			Assert.Equal("Disconnect", Menu.googleConnectText.text);         // signed in at start
			Game.Do("click GoogleConnect");
			// Each click toggles sign-in, and the button text names the next action.
			Assert.False(SocialManager.instance.CheckGoogleSignInStatus());
			Assert.Equal("Connect", Menu.googleConnectText.text);
			Game.Do("click GoogleConnect");
			Assert.True(SocialManager.instance.CheckGoogleSignInStatus());
			Assert.Equal("Disconnect", Menu.googleConnectText.text);
			Game.Do("click Leaderboard", "click Achievements");
			Assert.Contains("PlayGames: leaderboard screen", Debug.Logged);
			Assert.Contains("PlayGames: achievements screen", Debug.Logged);
		}

		[Fact]
		public void J16_FinishedAdsPayThePeriodicRewardAndTheShopReward()
		{
			Game.Load("GameScene", "Coins=5");
			Assert.True(Menu.periodicAdButton.activeSelf);                   // first launch: free coins are due
			Game.Do("click PeriodicAd", "wait 0.1");
			// 5 + 100 from the periodic ad; the shop ad then adds 1000 more, giving 1105 in memory
			// and in the save.
			Assert.Equal(105, Gm.coins);
			Assert.False(Menu.periodicAdButton.activeSelf);
			Assert.Equal(1, AnalyticsManager.instance.sessionFreeGoldPlayCount);
			Game.Do("click ShopOpen", "click ShopAd", "wait 0.1");
			Assert.Equal(1105, Gm.coins);
			Assert.Equal(1105, PlayerPrefs.GetInt("Coins"));
		}

		[Fact]
		public void J17_ShopPurchaseGoesToBillingWhichLeavesCoinsUnpaid()
		{
			Game.Load("GameScene", "Coins=5");
			// Cleared first so the check proves this click reached billing; the coins stay at 5
			// because no purchase completes.
			Billing.Store.LastProduct = null;
			Game.Do("click ShopOpen", "click IAP1");
			Assert.Equal("coins_5500", Billing.Store.LastProduct);
			Assert.Equal(5, Gm.coins);
			Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
		}

		[Fact]
		public void J18_TypedFeedbackIsSentAndThePanelCloses()
		{
			Game.Load("GameScene");
			// type fills FeedbackInput with the rest of the line; sending records it as one
			// analytics event and closes the panel.
			Game.Do("click FeedbackOpen", "type FeedbackInput More ships, please", "click FeedbackSend");
			Assert.True(Sent("Feedback {Feedback=More ships, please}"));
			Assert.False(Menu.feedbackCanvas.activeSelf);
		}

		[Fact]
		public void J19_FunnelsRunEndAndSessionEndReachAnalytics()
		{
			// With SawTutorial=1, Loading goes straight to GameScene, as in J1.
			Game.Load("Loading", "SawTutorial=1");
			Game.Do("wait 0.2");
			Spawner.instance.enabled = false;
			Game.Do("click BattleOrBuy1", "wait 2");
			AnalyticsFPSCounter fps = AnalyticsManager.instance.fpsCounter;
			// 2 s of run, within 0.1.
			Assert.Equal(2f, fps.runDuration, 1);
			Player.EnemyBulletHit(1000f);
			Game.Do("click Skip");
			// The hit far beyond full health kills the ship and Skip is clicked on the death
			// screen; quitting ends the session, after which SessionEnd must be among the events.
			Engine.Quit();
			foreach (string e in new[] { "currentTutorialStage {TutorialStage=0}", "currentGameFlowStage {GameFlowStage=0}",
				"currentGameFlowStage {GameFlowStage=1}", "currentGameFlowStage {GameFlowStage=2}", "currentGameFlowStage {GameFlowStage=3}",
				"RunEnd2 {hasClickedAdInRun=False, hasClickedContinueInRun=False, averageFrameRate=60, EnemiesKilled=0}",
				"SessionEnd {sessionGoldEarned=0, sessionGoldSpent=0, totalBankBalance=0, totalRunsInSession=1, sessionFreeGoldAdPlayCount=0}" })
				Assert.True(Sent(e), e);
			// RunEnd1 is matched by prefix only, so the fields after runDuration may hold any
			// value.
			Assert.Contains(Analytics.Events, e => e.StartsWith("Analytics: RunEnd1 {stageReached=1, runScore=5, runShip=1, runDuration=2,"));
		}

		[Fact]
		public void J20_CloudsDriftAndTheOceanScrollsOnlyDuringARun()
		{
			Game.Load("GameScene");
			Game.Do("wait 1");
			// Before any run the ocean has not scrolled and no cloud exists, even after 1 s.
			Assert.Equal(0f, Rm.waterBaseRenderer.material.mainTextureOffset.y);
			Assert.Empty(All<CloudController>());
			CloudSpawner.instance.chance = 1f;                               // every roll spawns a cloud
			Game.Do("click BattleOrBuy1", "wait 0.6");
			Transform cloud = All<CloudController>().First().transform;
			float z = cloud.position.z;
			Game.Do("wait 0.5");
			Assert.Equal(z - 3f, cloud.position.z, 2);                       // 6 units a second down the screen
			// 1.1 s of run at the 0.05 ocean speed that J11 checks gives about 0.055, inside the
			// range.
			Assert.InRange(Rm.waterBaseRenderer.material.mainTextureOffset.y, 0.05f, 0.06f);
		}

		[Fact]
		public void J21_HudShowsFpsAndHealthBars()
		{
			StartRun();
			Rm.playerGunTimeScale = 0f;
			EnemyController gunship = Spawn("EnemyGunship", 0);
			gunship.PlayerBulletHit(30f);                                    // 90 of 120
			Player.EnemyBulletHit(20f);
			Game.Do("wait 1");
			// The FPS label is drawn at 0,0 in a 200 by 100 rect and reads 60.
			Assert.Contains("label 0,0,200,100: FPS : 60", GUI.Drawn);
			// Bars are matched by the end of their recorded rect and colour: one 80 by 8 bar, and
			// a 60 by 8 enemy bar at 75% of 80.
			Assert.Contains(GUI.Drawn, d => d.EndsWith(",80,8 white"));
			Assert.Contains(GUI.Drawn, d => d.EndsWith(",60,8 white"));       // enemy bar at 75%
			// Four draws of 50 by 6.
			Assert.Equal(4, GUI.Drawn.Count(d => d.EndsWith(",50,6 white"))); // two full turret bars
			// The ship's front health bar must be 80 wide after the ship has taken 20 damage.
			Assert.Equal(80f, Player.playerGUI.healthbarFront.sizeDelta.x);
		}
	}
}
