using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using MELVANIA.Managers;
using ProtoEnemy = MELVANIA.External.EnemyController;

namespace Play
{
	/// <summary>
	/// One small scene per developer test behaviour (J22-J28): the objects, texts, buttons, prefabs,
	/// spline and data their inspector fields hold. Buttons are named after their handlers.
	/// </summary>
	public static class HarnessScenes
	{
		/// <summary>
		/// J22: AdsTester with status and coin texts and a button per handler. The ad service starts
		/// when the AdsManager (initialises ads in its Start) is switched on by the InitializeAds
		/// button (onClick -> GameObject.SetActive(true)); before that every placement is not ready.
		/// </summary>
		public static void AdsTest()
		{
			Transform c = Ui.Canvas("AdsCanvas").transform;
			AdsTester t = Ui.Node("AdsTester").AddComponent<AdsTester>();
			t.status = Ui.Text(c, "Status", "");
			t.coinsText = Ui.Text(c, "Coins", "Coins : 0");
			Ui.Button(c, "ShowAds", t.ShowAds);
			Ui.Button(c, "ShowRewardedAd", t.ShowRewardedAd);
			Ui.Button(c, "ShowNormalAd", t.ShowNormalAd);
			Ui.Button(c, "UpdateCoins", t.UpdateCoins);
			GameObject ads = Ui.Node("AdsManager");
			ads.AddComponent<AdsManager>().gameID = "3012345";
			ads.SetActive(false);
			Ui.Button(c, "InitializeAds", () => ads.SetActive(true));
		}

		/// <summary>J23: AnalyticsTester with its status text and a send button.</summary>
		public static void AnalyticsTest()
		{
			Transform c = Ui.Canvas("AnalyticsCanvas").transform;
			AnalyticsTester t = Ui.Node("AnalyticsTester").AddComponent<AnalyticsTester>();
			t.value = 7;
			t.statusText = Ui.Text(c, "Status", "");
			Ui.Button(c, "SendAnalytics", t.SendAnalytics);
		}

		/// <summary>J24: a localized text (key "Hello", score key "Score") and a button per language.</summary>
		public static void LocalizationTest()
		{
			Transform c = Ui.Canvas("LocalizationCanvas").transform;
			LocalizationTest t = Ui.Node("LocalizationTest").AddComponent<LocalizationTest>();
			t.text = Ui.Text(c, "LocalizedText", "Hello");
			t.key = "Hello";
			t.scoreKey = "Score";
			Ui.Button(c, "ChangeLanugage en", () => t.ChangeLanugage("en"));
			Ui.Button(c, "ChangeLanugage hi-IN", () => t.ChangeLanugage("hi-IN"));
		}

		/// <summary>
		/// J25: a panel with the four transitions NewBehaviourScript references; the move's end events
		/// write into a status text.
		/// </summary>
		public static void TransitionTest()
		{
			Transform c = Ui.Canvas("TransitionCanvas").transform;
			Text status = Ui.Text(c, "TransitionStatus", "");
			GameObject panel = Ui.Image(c, "MovePanel").gameObject;
			TransitionMove move = panel.AddComponent<TransitionMove>();
			move.TransitionInConfig.StartPosition = new Vector3(-1200f, 0f, 0f);
			move.TransitionInConfig.Duration = 0.5f;
			move.TransitionInConfig.OnTransitionComplete.AddListener(() => status.text = "move in complete at " + Pos(panel));
			move.TransitionOutConfig.EndPosition = new Vector3(1200f, 0f, 0f);
			move.TransitionOutConfig.Duration = 0.5f;
			move.TransitionOutConfig.OnTransitionComplete.AddListener(() => status.text = "move out complete at " + Pos(panel));

			NewBehaviourScript t = Ui.Node("NewBehaviourScript").AddComponent<NewBehaviourScript>();
			t.chance = 0.25f;
			t.iterations = 1000;
			t.move = move;
			t.fade = panel.AddComponent<TransitionFade>();
			t.scale = panel.AddComponent<TransitionScale>();
			t.rotate = panel.AddComponent<TransitionRotate>();
		}

		static string Pos(GameObject go)
		{
			Vector3 p = go.transform.localPosition;
			return p.x.ToString("0") + "," + p.y.ToString("0");
		}

		/// <summary>J26: DropTest with a drop count.</summary>
		public static void DropTest()
		{
			Ui.Node("DropTest").AddComponent<DropTest>().count = 5;
		}

		/// <summary>
		/// J27: the prototype enemy set. EnemeySpawner rolls every 2 s and EnemySpawnController puts
		/// one of two prototype enemies on a ring (radius 6) with one of three movement patterns;
		/// an EnemyGroupController sends four spline-riding enemies 1.5 s apart (AttachCurvy), each
		/// removed at the spline end (SplineController end -> CurvyEndListener).
		/// </summary>
		public static void EnemyTest()
		{
			GameObject cam = Ui.Node("Main Camera");
			cam.tag = "MainCamera";
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 12f;
			cam.transform.position = new Vector3(0f, 30f, 0f);
			cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

			MovementPatterns patterns = ScriptableObject.CreateInstance<MovementPatterns>();
			patterns.movementPatterns = new List<MovementPattern>
			{
				Pattern(Curve(0f, 0f, 1f, 0f), Curve(0f, 1f, 1f, 1f)),
				Pattern(Curve(0f, -1f, 1f, 1f), Curve(0f, 1f, 1f, 0.5f)),
				Pattern(Curve(0f, 1f, 1f, -1f), Curve(0f, 0.5f, 1f, 1f)),
			};

			GameObject a = ProtoPrefab("ProtoEnemyA", 3f);
			GameObject b = ProtoPrefab("ProtoEnemyB", 5f);

			EnemySpawnController spawnController = Ui.Node("EnemySpawnController").AddComponent<EnemySpawnController>();
			spawnController.spawnRadius = 6f;
			spawnController.movementPatterns = patterns;
			spawnController.enemyPrefabs = new List<GameObject> { a, b };
			spawnController.offsetCenter = Vector3.zero;

			EnemeySpawner spawner = Ui.Node("EnemeySpawner").AddComponent<EnemeySpawner>();
			spawner.enemySpawnController = spawnController;
			spawner.cooldown = 2f;
			spawner.chance = 0.8f;
			spawner.enemyTypeCount = 2;
			spawner.movementTypeCount = patterns.movementPatterns.Count;

			CurvySpline spline = Ui.Node("EnemySpline").AddComponent<CurvySpline>();
			spline.ControlPoints.Add(new Vector3(-6f, 0f, 10f));
			spline.ControlPoints.Add(new Vector3(0f, 0f, 4f));
			spline.ControlPoints.Add(new Vector3(6f, 0f, -2f));
			spline.ControlPoints.Add(new Vector3(0f, 0f, -9f));

			GameObject rider = ProtoPrefab("ProtoEnemyCurvy", 2f);
			SplineController sc = rider.AddComponent<SplineController>();
			sc.Speed = 6f;
			AttachCurvy attach = rider.AddComponent<AttachCurvy>();
			attach.controller = sc;
			attach.mainSpline = spline;
			sc.OnEndReached.AddListener(rider.GetComponent<ProtoEnemy>().CurvyEndListener);

			GameObject groupGo = Ui.Node("EnemyGroup");
			groupGo.transform.position = spline.ControlPoints[0];
			EnemyGroupController group = groupGo.AddComponent<EnemyGroupController>();
			group.enemyPrefab = rider;
			group.count = 4;
			group.delay = 1.5f;
			group.maxHealth = 1f;
			group.movementPattern = patterns.movementPatterns[0];
		}

		/// <summary>
		/// J28: GameScene with a run going on ship 1 and the Spawner in test mode: every 3 s a roll
		/// with chance 0.8 sends fighters in a V down spline 2.
		/// </summary>
		public static void SpawnerTest()
		{
			GameScene.Build();
			Ui.Node("SpawnerTest").AddComponent<SpawnerTest>();
		}

		static GameObject ProtoPrefab(string name, float health)
		{
			GameObject go = Engine.Prefab(name);
			ProtoEnemy e = go.AddComponent<ProtoEnemy>();
			e.maxHealth = health;
			e.lifeTime = 10f;
			e.speedFactorX = 1f;
			e.speedFactorY = 1f;
			e.healthBarTex = new Texture2D(1, 1);
			Prefabs.Model(go);
			return go;
		}

		static MovementPattern Pattern(AnimationCurve x, AnimationCurve y)
		{
			return new MovementPattern { speedX = x, speedY = y };
		}

		static AnimationCurve Curve(float t0, float v0, float t1, float v1)
		{
			return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		}
	}

	/// <summary>The test scene's script: on Start it begins a run and puts the Spawner in test mode.</summary>
	public class SpawnerTest : MonoBehaviour
	{
		void Start()
		{
			GameManager.instance.BattleOrBuy(1);
			Spawner sp = Spawner.instance;
			sp.InitForEnemyTest(sp.formations.Find(f => f.name == "FormationV"), sp.enemies.Find(e => e.name == "EnemyFighter"),
				0, sp.splines[2], 0.8f, 3f, sp.baseTargetRating);
		}
	}
}
