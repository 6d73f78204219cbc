/*
 * Checks game rules in the full game scene and the tutorial scene. Tests set fields on singleton
 * managers, call their methods directly or click buttons, and compare the results with values
 * recomputed from the same data. LoadGame seeds Random with 11 and loads GameScene with
 * SawTutorial=1 plus any extra prefs. Cache rebuilds the spawner's option lists from its enemies
 * so that the expected pick can be worked out independently. CountLive counts active objects by
 * name prefix, for explosions, pickups and formation leaders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using MELVANIA.Enums;
using MELVANIA.Gun;
using MELVANIA.Managers;
using MELVANIA.Misc;
using MELVANIA.Player;
using MELVANIA.SO;
using EnemyController = MELVANIA.Enemy.EnemyController;
using Random = UnityEngine.Random;

namespace Melvania.Tests
{
	/// <summary>The rules and error paths the game jobs rest on, in the scenes the host builds.</summary>
	public class RuleTests
	{
		static void LoadGame(string prefs = "")
		{
			Random.InitState(11);
			// Prefs are joined by commas: LoadGame("Coins=9") passes "SawTutorial=1,Coins=9", and
			// an empty argument adds no trailing comma.
			Game.Load("GameScene", "SawTutorial=1" + (prefs.Length > 0 ? "," + prefs : ""));
		}

		static int CountLive(string prefix)
		{
			// Only active objects are counted, so pooled objects that have been switched off drop
			// out of the count.
			return Engine.Objects.Count(o => o.activeInHierarchy && o.name.StartsWith(prefix));
		}

		// ---------- Spawner: rating windows and the three caches ----------

		/// <summary>(land enemy index, rating) of every option of a cache, from the spawner's own data.</summary>
		static List<KeyValuePair<int, float>> Cache(Spawner sp, string kind)
		{
			var options = new List<KeyValuePair<int, float>>();
			foreach (GameObject enemy in sp.enemies)
			{
				EnemyController e = enemy.GetComponent<EnemyController>();
				// The ocean cache takes Air and Ocean enemies and the air cache only Air enemies;
				// any other kind, in practice island, takes only Island enemies.
				bool take = kind == "ocean" ? e.enemyType == EnemyType.Air || e.enemyType == EnemyType.Ocean
					: kind == "air" ? e.enemyType == EnemyType.Air : e.enemyType == EnemyType.Island;
				if (!take)
					continue;
				foreach (GameObject formation in e.preferredFormations)
				{
					// Ocean and air options use the spawner's own GetRatingNextWave and get land
					// index -1. Island options pair each formation with every land enemy and are
					// rated as the sum of the two base ratings, so each formation gives one option
					// per land enemy.
					if (kind != "island")
						options.Add(new KeyValuePair<int, float>(-1, sp.GetRatingNextWave(formation, enemy)));
					else
						for (int l = 0; l < sp.landEnemies.Count; l++)
							options.Add(new KeyValuePair<int, float>(l, e.baseEnemyDifficultyRating
								+ sp.landEnemies[l].GetComponent<EnemyController>().baseEnemyDifficultyRating));
				}
			}
			return options;
		}

		[Theory]
		[InlineData("ocean", 1f, 1f, 0f, 0f)]     // ocean state: a random option strictly inside the window
		[InlineData("ocean", 1f, 1f, 0f, 1000f)]  // nothing inside: the hardest option below the window
		[InlineData("ocean", 1f, 1f, 0f, -1000f)] // nothing inside or below: the easiest option
		[InlineData("island", 0f, 1f, 0f, 0f)]    // island state, island roll: island + land enemy
		[InlineData("air", 0f, 0f, 1f, 0f)]       // island state, air roll: air-only option
		[InlineData("air", 0f, 0f, 1f, 1000f)]    // air-only fallback below the window
		public void SpawnerPicksNextWaveFromTheCacheOfItsStateInsideTheWindow(string kind, float stayOcean, float islandWeight, float airWeight, float raiseBase)
		{
			LoadGame();
			Spawner sp = Spawner.instance;
			// A return chance of 1 keeps the spawner in its ocean state, while 0 moves it to the
			// island state, as the rows note.
			sp.spawnerMarkovChain.returnOceanChance = stayOcean;
			// A one-hot weight pair forces the island roll or the air roll.
			sp.islandVsAirDPDF = new DiscretePDF { weights = new List<float> { islandWeight, airWeight } };
			// Adding 1000 to the base pushes every option below the window; subtracting 1000 puts
			// them all above it, which leaves only the easiest option.
			sp.difficultyBase += raiseBase;

			// Starting the run with ship 1 makes the spawner choose its first wave, which the test
			// then inspects.
			MainMenuManager.instance.BattleOrBuy(1);

			// Stage 1, sub-stage 1 allows ratings strictly between base - step and base + step.
			float step = sp.difficultyDeltaInStage / 5f, min = sp.difficultyBase - step, max = sp.difficultyBase + step;
			var cache = Cache(sp, kind);
			var inside = cache.Where(o => o.Value > min && o.Value < max).ToList();
			var below = cache.Where(o => o.Value < min).OrderBy(o => o.Value).ToList();
			// The expected pick is any option inside the window; failing that, the single hardest
			// option below it (the last in ascending order); failing that, the easiest option of
			// all.
			var expected = inside.Count > 0 ? inside : new[] { below.Count > 0 ? below.Last() : cache.OrderBy(o => o.Value).First() }.ToList();
			// This checks the test's own premise: only an unshifted base leaves options inside the
			// window.
			Assert.Equal(raiseBase == 0f, inside.Count > 0);
			// The pick is compared as a pair, so an island pick must also match its land enemy,
			// while other picks must carry index -1.
			Assert.Contains(new KeyValuePair<int, float>(sp.randLandEnemyIndex, sp.ratingNextWave), expected);
			Assert.Empty(Engine.Exceptions);
		}

		// ---------- kill streak and score ----------

		[Fact]
		public void KillsScoreWithTheStreakBeforeRaisingItWhichDecaysOrEndsOnAHit()
		{
			LoadGame();
			Spawner.instance.enabled = false;                   // no waves: only these kills count
			// The run is paused right after it starts, so the kills below happen while paused.
			Game.Do("click BattleOrBuy1", "click Pause");
			ScoreManager sm = ScoreManager.instance;
			GameGUIManager gui = GameGUIManager.instance;
			int rate = sm.enemyKillRate, s0 = sm.CurrentScore;

			sm.EnemyDeath();
			sm.EnemyDeath();
			// After two kills, the streak name shows the first entry of the names list.
			Assert.Equal(gui.killStreakNames[0], gui.streakNameText.text);
			sm.EnemyDeath();
			// Each kill scores the rate times the streak before it rises: multipliers 1, 2 and 3,
			// leaving the streak at 4. With a rate of 10 this adds 60.
			Assert.Equal(s0 + rate * (1 + 2 + 3), sm.CurrentScore);
			Assert.Equal("4X", gui.streakText.text);

			// Running longer than killStreakTime while paused must not decay the streak.
			Engine.Run(sm.killStreakTime + 1f);
			Assert.Equal("4X", gui.streakText.text);            // the streak waits while the run is paused
			Game.Do("click Resume");
			// After resuming, the streak survives until half a second before killStreakTime.
			Engine.Run(sm.killStreakTime - 0.5f);
			Assert.Equal("4X", gui.streakText.text);
			Engine.Run(1f);
			// One more second passes the streak time and drops the streak from 4X straight to 1X.
			Assert.Equal("1X", gui.streakText.text);

			// A hit on the player ends the streak: the next kill is worth the base rate again.
			sm.EnemyDeath();
			RunManager.instance.playerController.EnemyBulletHit(1f);
			int s1 = sm.CurrentScore;
			sm.EnemyDeath();
			// After the hit, the next kill adds exactly one base rate.
			Assert.Equal(s1 + rate, sm.CurrentScore);
		}

		// ---------- death: revive or summary ----------

		[Fact]
		public void WithTooFewCoinsReviveDoesNothingAndSkippingShowsTheSummary()
		{
			// (Paying with enough coins, then a second death, is J12's path in GameJobTests.)
			LoadGame("Coins=9");
			Game.Do("click BattleOrBuy1");
			MainMenuManager mm = MainMenuManager.instance;
			// A hit of 10000 takes all health and opens the death canvas.
			RunManager.instance.playerController.EnemyBulletHit(10000f);
			Assert.True(mm.deathCanvas.activeSelf);

			// With 9 coins, PayCoins leaves coins, the canvas, the pause and zero health
			// unchanged.
			Game.Do("click PayCoins");
			Assert.Equal(9, GameManager.instance.coins);
			Assert.True(mm.deathCanvas.activeSelf);
			Assert.True(RunManager.instance.paused);
			Assert.Equal(0f, RunManager.instance.playerController.HealthPercentage);

			// Skip swaps the death canvas for the summary.
			Game.Do("click Skip");
			Assert.False(mm.deathCanvas.activeSelf);
			Assert.True(mm.summaryCanvas.activeSelf);
		}

		// ---------- NewSpell slot rules ----------

		[Theory]
		[InlineData(SpellType.EMPFreeze, SpellType.ProtectiveShield, SpellType.ProtectiveShield, SpellType.EMPFreeze, SpellType.ProtectiveShield)] // owned: cooldown reset
		[InlineData(SpellType.None, SpellType.ProtectiveShield, SpellType.BulletTime, SpellType.BulletTime, SpellType.ProtectiveShield)] // empty first slot
		[InlineData(SpellType.EMPFreeze, SpellType.None, SpellType.BulletTime, SpellType.EMPFreeze, SpellType.BulletTime)] // empty second slot
		public void NewSpellResetsAnOwnedSpellOrFillsAnEmptySlot(SpellType s1, SpellType s2, SpellType picked, SpellType want1, SpellType want2)
		{
			LoadGame();
			MainMenuManager.instance.BattleOrBuy(1);
			PlayerGunAndSpellSwapper sw = RunManager.instance.playerController.playerGunAndSpellSwapper;
			sw.InitialSpells(s1, s2);
			// Both cooldowns are set to 5 so that a reset to 0 is visible.
			sw.currentSpell1.cooldownLeft = 5f;
			sw.currentSpell2.cooldownLeft = 5f;

			sw.NewSpell(picked);

			Assert.Equal(want1, sw.currentSpell1.spellType);
			Assert.Equal(want2, sw.currentSpell2.spellType);
			// When the picked spell is already in the second slot, only that slot's cooldown
			// returns to 0 and the first keeps its 5.
			if (picked == s2)
			{
				Assert.Equal(0f, sw.currentSpell2.cooldownLeft);
				Assert.Equal(5f, sw.currentSpell1.cooldownLeft);
			}
		}

		[Fact]
		public void NewSpellWithBothSlotsFullReplacesOneRandomSlot()
		{
			LoadGame();
			MainMenuManager.instance.BattleOrBuy(1);
			PlayerGunAndSpellSwapper sw = RunManager.instance.playerController.playerGunAndSpellSwapper;
			var replaced = new HashSet<int>();
			// Each seed must replace exactly one slot and keep the other spell. Over 20 seeds both
			// slots must be replaced at least once, so the choice is random rather than fixed.
			for (int seed = 0; seed < 20; seed++)
			{
				Random.InitState(seed);
				sw.InitialSpells(SpellType.EMPFreeze, SpellType.ProtectiveShield);
				sw.NewSpell(SpellType.BulletTime);
				bool first = sw.currentSpell1.spellType == SpellType.BulletTime;
				Assert.Equal(first ? SpellType.ProtectiveShield : SpellType.BulletTime, sw.currentSpell2.spellType);
				Assert.Equal(first ? SpellType.BulletTime : SpellType.EMPFreeze, sw.currentSpell1.spellType);
				replaced.Add(first ? 1 : 2);
			}
			Assert.Equal(2, replaced.Count);
		}

		// ---------- gun stat formulas ----------

		[Fact]
		public void GunStatsArePercentOfBaseAndFireAtTheCombinedRate()
		{
			// Ship 9 (fire rate not 100) with the laser canon, a plain GunController.
			LoadGame("Ship9=1");
			Game.Do("click BattleOrBuy9");
			MasterSO master = RunManager.instance.masterSO;
			ShipDataSO ship = master.ships.shipDatas[9];
			// The first gun entry serves as the base; the ship's gun is found by the ship's
			// initial main gun type.
			GunDataSO gunBase = master.guns.gunDatas[0], gun = master.guns.gunDatas.Find(g => g.mainGunType == ship.initialMainGun);
			// mainGuns is indexed by the integer value of the gun type.
			GunController gc = RunManager.instance.playerController.playerGunAndSpellSwapper.mainGuns[(int)ship.initialMainGun];
			// The exact type check leaves out subclasses of GunController.
			Assert.Equal(typeof(GunController), gc.GetType());

			// Stats are a percentage of the base: a base damage of 20 with a gun damage of 150
			// gives 30.
			Assert.Equal(gunBase.damage * gun.damage / 100f, gc.damage, 3);
			Assert.Equal(gunBase.range * gun.range / 100f, gc.range, 3);
			Assert.Equal(gunBase.muzzleVelocity * gun.muzzleVelocity / 100f, gc.muzzleVelocity, 3);

			// Frames between shots as the gun's timer counts them; bullets live range / velocity.
			float cooldown = 1f / (gunBase.rate * (gun.rate / 100f) * (ship.fireRate / 100f)), timer = 0f;
			int interval = 0;
			// Counts frames the way an accumulating timer reaches the cooldown: 0.125 s at 1/60 s
			// per frame takes 8 frames, since 7 frames give only 0.1167 s.
			while (timer < cooldown) { timer += Engine.FrameTime; interval++; }
			// Lifetime in frames assumes 60 frames per second.
			int lifeFrames = Mathf.RoundToInt(gc.range / gc.muzzleVelocity * 60f);

			float muzzleX = gc.bulletOrigin.position.x;
			var firedAt = new Dictionary<GameObject, int>();
			var shots = new List<int>();
			int longest = 0;
			for (int f = 0; f < 120; f++)
			{
				Engine.Step();
				foreach (GameObject b in Engine.Objects.Where(o => o.name.StartsWith("BulletPlayerBasic")))
				{
					// Only bullets within 0.05 of the muzzle's x count toward timing.
					bool main = Mathf.Abs(b.transform.position.x - muzzleX) < 0.05f;
					// A bullet is timed from the frame it first shows active to the frame it goes
					// inactive, and is then forgotten, so a reused pooled bullet is timed again.
					if (b.activeSelf && !firedAt.ContainsKey(b))
					{
						firedAt[b] = f;
						if (main)
							shots.Add(f);
					}
					else if (!b.activeSelf && firedAt.ContainsKey(b))
					{
						if (main)
							longest = Math.Max(longest, f - firedAt[b]);
						firedAt.Remove(b);
					}
				}
			}
			Assert.True(shots.Count > 10);
			for (int i = 1; i < shots.Count; i++)
				Assert.Equal(interval, shots[i] - shots[i - 1]);
			// One frame either way allows for rounding the lifetime.
			Assert.InRange(longest, lifeFrames - 1, lifeFrames + 1);
		}

		// ---------- drop tables ----------

		[Theory]
		[InlineData(0, "", 0)]                  // outcome 0: nothing but the explosion
		[InlineData(1, "PickupCoin", 3)]        // coins, min..max of them
		[InlineData(2, "PickupHealth", 1)]
		[InlineData(3, "PickupMainGunPart", 1)]
		[InlineData(5, "PickupSpellPart", 1)]
		public void DeathDropsWhatTheDropTypeTableRolls(int outcome, string pickup, int count)
		{
			LoadGame();
			DropsManager dm = DropsManager.instance;
			// One weight per drop outcome, six in all; setting a single weight to 1 forces that
			// outcome.
			var weights = new List<float> { 0f, 0f, 0f, 0f, 0f, 0f };
			weights[outcome] = 1f;
			dm.dropTypeChances = new DiscretePDF { weights = weights };
			dm.Init(RunManager.instance.masterSO.dropDataSO);
			int before = CountLive("Pickup"), explosions = CountLive("Explosion");

			// The coin row expects 3 because both values passed before the last two are 3,
			// matching the min..max note.
			dm.Death(new Vector3(0f, 0f, 5f), ExplosionType.EnemyDeath, 3, 3, 1, 1);

			// Every death adds exactly one explosion, whatever it drops.
			Assert.Equal(explosions + 1, CountLive("Explosion"));
			Assert.Equal(before + count, CountLive("Pickup"));
			// Outcome 0 names no pickup, so the per-type count is skipped.
			if (count > 0)
				Assert.Equal(count, CountLive(pickup));
		}

		// ---------- tutorial mission order ----------

		[Fact]
		public void TutorialMissionsOnlyEndInTheirTurn()
		{
			Random.InitState(5);
			Game.Load("Tutorial");
			TutorialManager tm = TutorialManager.instance;
			UnityEngine.UI.Text message = TutorialGUIManager.instance.messageText;
			// The 1.1 s wait lets the first instruction appear.
			Game.Do("wait 1.1");
			Assert.Equal(tm.instructionMessages[0], message.text);

			// Events of later missions are ignored while mission 0 is on.
			tm.CratePickedUp();
			tm.SpellCasted();
			Game.Do("wait 2");
			Assert.Equal(tm.instructionMessages[0], message.text);
			// No formation leader means the early crate pickup did not advance the tutorial.
			Assert.Equal(0, CountLive("FormationLeader"));

			Game.Do("click InstructionRead", "wait 1.5");
			Assert.Equal(tm.instructionMessages[1], message.text);
			// Two more reads reach the travel mission, which activates the first travel point.
			Game.Do("click InstructionRead", "wait 1.5", "click InstructionRead", "wait 1.5");
			Assert.True(tm.travelPoint1.activeSelf);
			tm.TraveledToTravelPoint();
			tm.TraveledToTravelPoint();
			Game.Do("wait 1.5");
			// Reporting the travel twice still leads only to message 3.
			Assert.Equal(tm.instructionMessages[3], message.text);

			// Mission 4 shows the crate; a pickup counts only once its instruction is read.
			tm.CratePickedUp();
			Game.Do("wait 2");
			// A pickup before the instruction is read is ignored, and reading alone spawns
			// nothing.
			Assert.Equal(0, CountLive("FormationLeader"));
			Game.Do("click InstructionRead", "wait 2");
			Assert.Equal(0, CountLive("FormationLeader"));
			tm.CratePickedUp();
			Game.Do("wait 1.1");
			// Once the instruction is read, a crate pickup makes formation leaders appear.
			Assert.True(CountLive("FormationLeader") > 0);
			Assert.Empty(Engine.Exceptions);
		}

		// ---------- periodic ad timing ----------

		[Theory]
		[InlineData(0.5, false)]  // stored half a period ago
		[InlineData(2.0, true)]   // stored two periods ago
		public void PeriodicAdButtonShowsOncePeriodHasPassed(double periodsAgo, bool shown)
		{
			LoadGame();
			MainMenuManager mm = MainMenuManager.instance;
			DateTime now = DateTime.Now;
			// The stored time is now minus the given number of periods, where a period is
			// timePeriodForRewardAd minutes, written in the default DateTime string form.
			string stored = now.AddMinutes(-periodsAgo * GameManager.instance.timePeriodForRewardAd).ToString();
			PlayerPrefs.SetString("LastPeriodicReward", stored);
			mm.periodicAdButton.SetActive(false);

			mm.CheckPeriodicAd();

			Assert.Equal(shown, mm.periodicAdButton.activeSelf);
			string after = PlayerPrefs.GetString("LastPeriodicReward", "");
			// When the button is shown, the stored time is reset to within 2 s of now; otherwise
			// it is left exactly as it was.
			if (shown)
				Assert.InRange((DateTime.Parse(after) - now).TotalSeconds, -2, 2);
			else
				Assert.Equal(stored, after);
		}

		// ---------- buying ----------

		[Fact]
		public void BuyingAShipNeedsItsFullCost()
		{
			LoadGame("Coins=499");
			// With 499 coins the player is one coin short of the 500 the ship costs.
			Assert.Equal(500, GameManager.instance.ship2Cost);

			Game.Do("click BattleOrBuy2");

			// The failed purchase changes nothing: coins, ownership pref, buy button, coin text,
			// analytics funnel and run state all stay as they were.
			Assert.Equal(499, GameManager.instance.coins);
			Assert.Equal(0, PlayerPrefs.GetInt("Ship2", 0));
			Assert.True(MainMenuManager.instance.buyShip2.activeSelf);
			Assert.Equal("499", MainMenuManager.instance.coinsText.text);
			Assert.False(UnityEngine.Analytics.Analytics.Events.Any(e => e.StartsWith("Analytics: ShipPurchasedFunnel")));
			Assert.False(RunManager.instance.inRun);
		}
	}
}
