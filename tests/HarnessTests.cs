/*
 * Runs small test scenes through the host's Game and Engine helpers. Each test loads a scene by
 * name, issues scripted clicks, key presses and waits through Game.Do, then checks UI text,
 * transforms, the log, the state of the random generator or the live objects. Find and Live look
 * objects up by name in Engine.Objects, so they only work after a scene is loaded. Tests that
 * spawn or roll seed Random before acting so the results repeat, and several end by requiring
 * Engine.Exceptions to be empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Xunit;
using MELVANIA.Misc;
using MELVANIA.Enemy;
using MELVANIA.Managers;
using FluffyUnderware.Curvy.Controllers;
using ProtoEnemy = MELVANIA.External.EnemyController;

namespace Melvania.Tests
{
	/// <summary>J22-J28: one test per developer test behaviour, in the small scene the host builds for it.</summary>
	public class HarnessTests
	{
		/// <summary>
		/// Returns the component on the first object whose name matches exactly; First throws when
		/// no object has that name, so a renamed scene object fails here rather than as a later
		/// null access.
		/// </summary>
		static T Find<T>(string name) where T : Component
		{
			GameObject go = Engine.Objects.First(o => o.name == name);
			return go.GetComponent<T>();
		}

		static List<GameObject> Live(string prefix)
		{
			// Matches by prefix so instantiated copies with suffixed names count, and skips
			// inactive objects so disabled pooled objects are not treated as alive.
			return Engine.Objects.Where(o => o.activeInHierarchy && o.name.StartsWith(prefix)).ToList();
		}

		[Fact]
		public void J22_AdsTesterPaysByPlacementAndResult()
		{
			Game.Load("AdsTest");
			Text status = Find<Text>("Status"), coins = Find<Text>("Coins");

			// Before the ad service is initialised, no placement is ready.
			Game.Do("click ShowNormalAd");
			Assert.Equal("Ads not ready for placement 'video'", status.text);

			// The short wait lets initialisation finish before any ad is requested.
			Game.Do("click InitializeAds", "wait 0.1");
			Advertisement.NextResult = ShowResult.Finished;
			Game.Do("click ShowRewardedAd");
			Assert.Equal("The ad was successfully shown.", status.text);
			// A finished rewarded ad pays 10 coins, starting from 0.
			Assert.Equal("Coins : 10", coins.text);

			// A skip pays nothing on the rewarded ad, 5 on the normal one.
			Advertisement.NextResult = ShowResult.Skipped;
			Game.Do("click ShowRewardedAd");
			Assert.Equal("The ad was skipped before reaching the end.", status.text);
			Assert.Equal("Coins : 10", coins.text);
			Game.Do("click ShowNormalAd");
			// The skipped normal ad still pays 5, taking 10 to 15.
			Assert.Equal("Coins : 15", coins.text);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void J23_AnalyticsTesterSendsTestEventAndShowsOk()
		{
			Game.Load("AnalyticsTest");
			// The show command returns a dump of the scene in which text elements appear as "text
			// Name: value".
			string output = Game.Do("click SendAnalytics", "show");
			// Only the prefix is matched, so the value of parameter3 is left open.
			Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.StartsWith("Analytics: testEvent {parameter1=7, parameter2=14, parameter3="));
			Assert.Contains("text Status: Analytics Report : Ok", output);
		}

		[Fact]
		public void J24_LocalizationSwitchesTextAndLogsScoreOnKeyX()
		{
			Game.Load("LocalizationTest");
			Text text = Find<Text>("LocalizedText");

			Game.Do("click ChangeLanugage hi-IN", "key X");
			Assert.Equal("नमस्ते", text.text);
			// Key X logs the localized score label joined to 560 with no separator, so the last
			// log line follows the language.
			Assert.Equal("स्कोर560", Debug.Logged.Last());

			Game.Do("click ChangeLanugage en", "key X");
			Assert.Equal("Hello", text.text);
			Assert.Equal("Score560", Debug.Logged.Last());
		}

		[Fact]
		public void J25_KeysXAndAPlayTheMoveTransitionOutAndIn()
		{
			Game.Load("TransitionTest");
			Transform panel = Find<Image>("MovePanel").transform;

			// The 0.6 s wait lets the transition finish before the position is read.
			Game.Do("key X", "wait 0.6");
			Assert.Equal(1200f, panel.localPosition.x, 2);
			Assert.Equal("move out complete at 1200,0", Find<Text>("TransitionStatus").text);

			Game.Do("key A", "wait 0.6");
			Assert.Equal(0f, panel.localPosition.x, 2);
			Assert.Equal("move in complete at 0,0", Find<Text>("TransitionStatus").text);
		}

		[Fact]
		public void J26_KeyXComputesTheDropAnglesForCount()
		{
			Game.Load("DropTest");
			int count = Find<DropTest>("DropTest").count;

			// The drop's only trace is the random start angle it rolls: key X must consume exactly
			// the rolls of GetAngles(count), whose angles are count, evenly spread.
			Random.InitState(42);
			// GetAngles is run under seed 42 to learn the value Random returns once its rolls are
			// used up.
			int[] angles = DropsSpreader.GetAngles(count);
			float next = Random.value;
			// Reseeding with 42 and pressing X must leave the generator at the same point, which
			// holds only if key X makes the same number of draws.
			Random.InitState(42);
			string output = Game.Do("key X");
			Assert.Equal(next, Random.value);

			Assert.DoesNotContain("error", output);
			Assert.Equal(count, angles.Length);
			int[] sorted = angles.OrderBy(a => a).ToArray();
			for (int i = 1; i < count; i++)
				Assert.InRange(sorted[i] - sorted[i - 1], 360 / count - 1, 360 / count + 1);
			Assert.Empty(Engine.Exceptions);
		}

		[Fact]
		public void J27_PrototypeEnemiesRingAndGroupThenLeaveAtSplineEnd()
		{
			Random.InitState(3);
			Game.Load("EnemyTest");
			EnemySpawnController ring = Find<EnemySpawnController>("EnemySpawnController");
			EnemyGroupController group = Find<EnemyGroupController>("EnemyGroup");
			int count = group.count;
			float delay = group.delay;

			// Group riders: `count` of them, `delay` apart, each removed at the end of its spline.
			HashSet<GameObject> riders = new HashSet<GameObject>();
			List<float> spawnTimes = new List<float>();
			int maxAlive = 0;
			// 840 frames give every rider time to spawn and finish its spline.
			for (int f = 0; f < 60 * 14; f++)
			{
				foreach (GameObject r in Live("ProtoEnemyCurvy"))
					if (riders.Add(r))
						spawnTimes.Add(Time.time);
				maxAlive = System.Math.Max(maxAlive, Live("ProtoEnemyCurvy").Count);
				Engine.Step();
			}
			Assert.Equal(count, riders.Count);
			// At least two riders alive at once shows that the spawn delay is shorter than a ride.
			Assert.True(maxAlive > 1, "riders overlap on the spline");
			for (int i = 1; i < count; i++)
				Assert.InRange(spawnTimes[i] - spawnTimes[i - 1], delay - 0.05f, delay + 0.05f);
			Assert.Empty(Live("ProtoEnemyCurvy"));
			Assert.Empty(Live("EnemyGroup"));

			// Ring enemies: on the ring round the centre, facing it, with one of the patterns.
			List<GameObject> placed = Live("ProtoEnemyA").Concat(Live("ProtoEnemyB")).ToList();
			Assert.NotEmpty(placed);
			foreach (GameObject e in placed)
			{
				Vector3 p = e.transform.position, toCentre = ring.offsetCenter - p;
				Assert.Equal(0f, p.y, 3);
				Assert.Equal(ring.spawnRadius, toCentre.magnitude, 3);
				// A dot product of 1 between forward and the direction to the centre means the
				// enemy faces the centre exactly.
				Assert.Equal(1f, Vector3.Dot(e.transform.forward, toCentre.normalized), 3);
				Assert.Contains(e.GetComponent<ProtoEnemy>().movementPattern, ring.movementPatterns.movementPatterns);
			}
			Assert.Empty(Engine.Exceptions);
		}
	
		[Fact]
		public void J28_SpawnerTestModeSendsTheChosenWaveEveryCooldown()
		{
			Random.InitState(3);
			Game.Load("SpawnerTest");
			RunManager.instance.playerGunTimeScale = 0f;                      // keep the waves whole
			Assert.True(RunManager.instance.inRun);
			// A wave (a V of five fighters, which enter in turn) starts just after each 3 s cooldown.
			HashSet<GameObject> seen = new HashSet<GameObject>();
			List<int> starts = new List<int>(), sizes = new List<int>();      // in tenths of a second
			for (int tenth = 1; tenth <= 80; tenth++)
			{
				Game.Do("wait 0.1");
				// seen.Add inside the filter means each enemy is counted once, in the tenth it
				// first appears.
				List<GameObject> fresh = Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<EnemyController>() != null && seen.Add(o)).ToList();
				if (fresh.Count == 0)
					continue;
				Assert.All(fresh, e => Assert.StartsWith("EnemyFighter", e.name));
				// Fighters that appear within 1.5 s of the current wave's start are added to that
				// wave; a longer gap starts a new wave.
				if (starts.Count == 0 || tenth - starts.Last() > 15)
				{
					starts.Add(tenth);
					sizes.Add(0);
				}
				sizes[sizes.Count - 1] += fresh.Count;
			}
			// Starts must fall at most 0.2 s after a multiple of 3 s: 30 and 60 pass, while 33
			// fails. The joined list is printed on failure.
			Assert.True(starts.Count >= 2 && starts.All(t => t % 30 <= 2), string.Join(",", starts));
			Assert.All(sizes, n => Assert.Equal(5, n));
			Assert.All(Live("FormationLeader").Select(l => l.GetComponent<SplineController>()).Where(c => c != null),
				c => Assert.Same(Spawner.instance.splines[2], c.Spline));
			Assert.Empty(Engine.Exceptions);
		}
	}
}
