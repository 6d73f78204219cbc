using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using FluffyUnderware.Curvy;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using MELVANIA.Enums;
using MELVANIA.Gun;
using MELVANIA.Managers;
using MELVANIA.Misc;
using MELVANIA.Player;
using MELVANIA.Spell;
using MELVANIA.SO;

namespace Play
{
	/// <summary>What the run objects of GameScene and Tutorial expose to the rest of the host.</summary>
	public class WorldRefs
	{
		public MasterSO master;
		public RunManager runManager;
		public Spawner spawner;
		public GameGUIManager gameGui;
		public SpellUIController spellUi;
		public PlayerController player;
		public Camera camera;
		/// <summary>In-game HUD canvas (score, message, streak, hurt flash).</summary>
		public GameObject hudCanvas;
		public List<CurvySpline> splines;
		public GameObject formationLeaderPrefab;
		/// <summary>Every prefab by name: enemy kinds, formations ("FormationV"), "Lifeboat", "Crate", ...</summary>
		public Dictionary<string, GameObject> prefabs;
	}

	/// <summary>
	/// The run objects GameScene and Tutorial share (what their Unity scenes hold): camera, ocean,
	/// RunManager, Spawner with splines and prefabs, score, drops, clouds, pool, HUD, spell panel,
	/// the player ship and the FPS counter. Called inside a scene builder.
	/// </summary>
	public static class World
	{
		/// <summary>
		/// The camera sees x -7..7 and z -8.5..16.5 (the scale the scripts assume: drops and clouds
		/// leave below z -8, land enemies only use spawn points within |x| 5.5, tutorial crates
		/// at z -3 and 11). The player starts at the origin.
		/// </summary>
		public const float CameraSize = 12.5f, CameraZ = 4f;

		/// <summary>Spline control points (world x, z); see Prefabs.Enemies for their roles.</summary>
		static readonly float[][] SplinePoints =
		{
			new float[] { 0, 19, 0, -12 },
			new float[] { -3.5f, 19, -3.5f, -12 },
			new float[] { 3.5f, 19, 3.5f, -12 },
			new float[] { -5, 19, -4, 10, 4, 3, 5, -4, 4, -12 },
			new float[] { 5, 19, 4, 10, -4, 3, -5, -4, -4, -12 },
			new float[] { -10, 15, -3, 10, 3, 4, 10, -2 },
			new float[] { 10, 15, 3, 10, -3, 4, -10, -2 },
			new float[] { -4, 19, -4, 6, 0, 2, 4, 6, 4, 19 },
			new float[] { 0, 24, 0, -16 },
			new float[] { -10, 12, 10, 12 },
		};

		public static WorldRefs Build()
		{
			WorldRefs w = new WorldRefs();
			w.master = Data.Master();
			w.prefabs = new Dictionary<string, GameObject>();

			GameObject camGo = Ui.Node("Main Camera");
			camGo.tag = "MainCamera";
			w.camera = camGo.AddComponent<Camera>();
			w.camera.orthographic = true;
			w.camera.orthographicSize = CameraSize;
			camGo.transform.position = new Vector3(0f, 30f, CameraZ);
			camGo.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

			// Ocean: the base water scrolls its texture (OceanScroller), the top water pans in its shader.
			GameObject water = Ui.Node("Water");
			Renderer waterRenderer = Prefabs.Model(water);
			GameObject waterBase = Ui.Node("WaterBase");
			Renderer waterBaseRenderer = Prefabs.Model(waterBase);
			waterBase.AddComponent<OceanScroller>().speed = 0.05f;

			w.splines = new List<CurvySpline>();
			for (int i = 0; i < SplinePoints.Length; i++)
			{
				CurvySpline s = Ui.Node("Spline" + i).AddComponent<CurvySpline>();
				float[] p = SplinePoints[i];
				for (int k = 0; k < p.Length; k += 2)
					s.ControlPoints.Add(new Vector3(p[k], 0f, p[k + 1]));
				w.splines.Add(s);
			}

			Pooler pooler = Ui.Node("Pooler").AddComponent<Pooler>();
			Prefabs.Pool(pooler, w.prefabs, w.master);
			w.formationLeaderPrefab = Prefabs.Leader();
			List<GameObject> formations = Prefabs.Formations();
			List<GameObject> landEnemies = new List<GameObject>();
			List<GameObject> enemies = Prefabs.Enemies(landEnemies);

			w.gameGui = Hud(w);
			GameObject wake;
			w.player = Player(w, pooler, out wake);

			RunManager rm = Ui.Node("RunManager").AddComponent<RunManager>();
			rm.masterSO = w.master;
			rm.playerController = w.player;
			rm.enemyGunTimeScale = 1f;
			rm.playerMovementTimeScale = 1f;
			rm.waterRenderer = waterRenderer;
			rm.waterBaseRenderer = waterBaseRenderer;
			rm.waterPausedScrollSpeed = 0f;
			rm.waterUnpausedScrollSpeed = 0.1f;
			rm.waterBasePausedScrollSpeed = 0f;
			rm.waterBaseUnpausedScrollSpeed = 0.05f;
			rm.wake = wake;
			w.runManager = rm;

			Spawner sp = Ui.Node("Spawner").AddComponent<Spawner>();
			sp.splines = w.splines;
			sp.enemies = enemies;
			sp.landEnemies = landEnemies;
			sp.formations = formations;
			sp.formationLeaderPrefab = w.formationLeaderPrefab;
			sp.enemyRatingFactor = 1f;
			sp.formationRatingFactor = 1f;
			sp.testSpawnCooldown = 2f;
			sp.cooldownChance = 0.5f;
			sp.baseTargetRating = 4f;
			sp.spawnCooldown = 1.5f;
			sp.stageTime = 50f;
			sp.stageIntervalTime = 3f;
			sp.difficultyBase = 4f;
			sp.difficultyDeltaInStage = 8f;
			sp.difficultyDeltaBetweenStage = 4f;
			sp.spawnerMarkovChain = new SpawnerMarkovChainStaged { returnOceanChance = 0.7f, returnIslandChance = 0.5f };
			sp.islandVsAirDPDF = Data.Pdf(1f, 1f);
			w.spawner = sp;

			ScoreManager sm = Ui.Node("ScoreManager").AddComponent<ScoreManager>();
			sm.distanceRate = 5;
			sm.coinsRate = 10;
			sm.rescueRate = 100;
			sm.pickupRate = 20;
			sm.timeRate = 1;
			sm.enemyKillRate = 10;
			sm.bossKillRate = 500;
			sm.killStreakTime = 3f;

			// Drop tables: outcome 0 is "nothing"; then coin, health, main gun, side gun, spell.
			DropsManager dm = Ui.Node("DropsManager").AddComponent<DropsManager>();
			dm.rates = new float[] { 0.2f, 0.6f, 0.08f, 0.04f, 0.04f, 0.04f };
			dm.dropTypeChances = Data.Pdf(dm.rates);
			dm.mainGunChances = Data.Pdf(0f, 1f, 1f, 1f, 1f, 1f);
			dm.sideGunChances = Data.Pdf(0f, 1f, 1f, 1f, 1f, 1f);
			dm.spellChances = Data.Pdf(0f, 1f, 0.5f, 1f, 1f, 1f, 1f);
			dm.coinInitialDriftTimeMin = 0.3f;
			dm.coinInitialDriftTimeMax = 0.6f;
			dm.coinInitialDriftSpeedMin = 3f;
			dm.coinInitialDriftSpeedMax = 6f;
			dm.dropDriftCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));

			CloudSpawner cs = Ui.Node("CloudSpawner").AddComponent<CloudSpawner>();
			cs.cyclesBeforeSpawn = 30;
			cs.chance = 0.4f;
			cs.cloudSpawnPointLeft = new Vector3(-6f, 0f, 19f);
			cs.cloudSpawnPointRight = new Vector3(6f, 0f, 19f);

			w.spellUi = SpellUi(w);

			FPSCounter fps = Ui.Node("FPSCounter").AddComponent<FPSCounter>();
			fps.skin = ScriptableObject.CreateInstance<GUISkin>();
			fps.frequency = 0.5f;
			return w;
		}

		/// <summary>The RectTransform of a UI object.</summary>
		public static RectTransform Rect(GameObject go)
		{
			RectTransform r = go.GetComponent<RectTransform>();
			return r != null ? r : go.AddComponent<RectTransform>();
		}

		/// <summary>A text's pulse: scales out to `scale` and back in, 0.1 s each way.</summary>
		static TransitionScale Pulse(Text text, float scale)
		{
			TransitionScale t = text.gameObject.AddComponent<TransitionScale>();
			t.TransitionOutConfig.EndScale = new Vector3(scale, scale, scale);
			t.TransitionOutConfig.Duration = 0.1f;
			t.TransitionInConfig.StartScale = new Vector3(scale, scale, scale);
			t.TransitionInConfig.Duration = 0.1f;
			return t;
		}

		/// <summary>
		/// The HUD canvas (score, stage message, kill streak, hurt flash) and GameGUIManager on its
		/// own always-active object (ScoreManager calls it every frame, also in the menu).
		/// </summary>
		static GameGUIManager Hud(WorldRefs w)
		{
			GameObject hud = Ui.Canvas("HUDCanvas");
			Transform h = hud.transform;
			w.hudCanvas = hud;
			GameGUIManager g = Ui.Node("GameGUIManager").AddComponent<GameGUIManager>();

			g.scoreText = Ui.Text(h, "Score", "00000000");
			g.scoreScale = Pulse(g.scoreText, 1.2f);

			g.messageText = Ui.Text(h, "Message", "");
			g.messageMove = g.messageText.gameObject.AddComponent<TransitionMove>();
			g.messageMove.TransitionInConfig.StartPosition = new Vector3(-1200f, 0f, 0f);
			g.messageMove.TransitionInConfig.Duration = 0.5f;
			g.messageMove.TransitionOutConfig.EndPosition = new Vector3(1200f, 0f, 0f);
			g.messageMove.TransitionOutConfig.Delay = 1.5f;
			g.messageMove.TransitionOutConfig.Duration = 0.5f;

			g.streakText = Ui.Text(h, "Streak", "1X");
			g.streakScale = Pulse(g.streakText, 1.3f);
			g.streakNameText = Ui.Text(h, "StreakName", "");
			g.streakNameText.gameObject.SetActive(false);
			g.streakTimerImage = Ui.Image(h, "StreakTimer", 0f);
			g.killStreakNames = new string[] { "Triple Kill", "Rampage", "Dominating", "Unstoppable", "Mega Kill",
				"Ultra Kill", "Monster Kill", "Godlike", "Legendary", "Beyond Godlike" };

			// The red flash fades in each time it is shown; its end hides it again.
			Image hurt = Ui.Image(h, "PlayerHurt");
			hurt.color = new Color(1f, 0f, 0f, 0.5f);
			g.playerHurtFade = hurt.gameObject.AddComponent<TransitionFade>();
			g.playerHurtFade.TransitionInConfig.AutoRun = true;
			g.playerHurtFade.TransitionInConfig.Duration = 0.25f;
			g.playerHurt = hurt.gameObject;
			hurt.gameObject.SetActive(false);
			return g;
		}

		/// <summary>
		/// The player ship: controller, movement, health bar, pickup trigger, a gun object for every
		/// main and side gun type and a spell object for every spell type (lists indexed by enum).
		/// </summary>
		static PlayerController Player(WorldRefs w, Pooler pooler, out GameObject wake)
		{
			GameObject go = Ui.Node("Player");
			go.layer = Prefabs.PlayerLayer;
			Prefabs.Trigger(go, 0.7f);
			PlayerController pc = go.AddComponent<PlayerController>();
			PlayerMovement pm = go.AddComponent<PlayerMovement>();
			PlayerGUI gui = go.AddComponent<PlayerGUI>();
			PlayerGunAndSpellSwapper sw = go.AddComponent<PlayerGunAndSpellSwapper>();

			GameObject model = Prefabs.Child(go, "Model", Vector3.zero);
			pc.playerRenderer = Prefabs.Model(model);
			pc.playerGUI = gui;
			pc.playerMovement = pm;
			pc.playerGunAndSpellSwapper = sw;
			pc.revivalModeDuration = 3f;
			wake = Prefabs.Child(go, "Wake", new Vector3(0f, 0f, -1.2f));
			Prefabs.Model(wake);

			pm.playerController = pc;
			pm.player = go.transform;
			pm.playerModel = model.transform;
			pm.mainCamera = w.camera;
			pm.bankSpeed = 20f;
			pm.rotSpeed = 30f;
			pm.playrPositionOffset = 0f;

			GameObject bar = Ui.Canvas("HealthbarCanvas", go.transform);
			Ui.Image(bar.transform, "HealthbarBack");
			Image front = Ui.Image(bar.transform, "HealthbarFront");
			gui.healtbarCanvas = bar.transform;
			gui.healthbarFront = Rect(front.gameObject);
			gui.healthbarFront.sizeDelta = new Vector2(100f, 12f);
			gui.healthText = Ui.Text(bar.transform, "HealthText", "");
			gui.skin = ScriptableObject.CreateInstance<GUISkin>();

			GameObject pick = Prefabs.Child(go, "PickupTrigger", Vector3.zero);
			pick.layer = Prefabs.PickupLayer;
			// Raised so it reaches coins, which float at the drop height (HelperFunctions.High).
			Prefabs.Trigger(pick, 1.6f).center = new Vector3(0f, 1.5f, 0f);
			pick.AddComponent<PlayerPickupTrigger>();

			sw.playerController = pc;
			sw.mainGuns = new List<GunController>();
			sw.sideGuns = new List<SideGunController>();
			sw.spells = new List<SpellController>();
			GameObject guns = Prefabs.Child(go, "Guns", Vector3.zero);
			for (int i = 0; i <= (int)MainGunType.LaserCanon; i++)
			{
				MainGunType t = (MainGunType)i;
				GameObject g = Prefabs.Child(guns, "MainGun" + t, Vector3.zero);
				GunController gc = t == MainGunType.Shotgun ? g.AddComponent<ShotgunController>()
					: t == MainGunType.Sniper ? g.AddComponent<SniperController>() : g.AddComponent<GunController>();
				gc.mainGunType = t;
				gc.bulletFireSound = "PlayerShot";
				gc.bulletOrigin = Prefabs.Child(g, "Muzzle", new Vector3(t == MainGunType.Sniper ? 0.3f : 0f, 0f, 1f)).transform;
				ShotgunController shot = gc as ShotgunController;
				if (shot != null)
				{
					shot.pelletCount = 6;
					shot.bulletOriginRight = Prefabs.Child(g, "MuzzleRight", new Vector3(0.4f, 0f, 0.8f)).transform;
					shot.bulletOriginLeft = Prefabs.Child(g, "MuzzleLeft", new Vector3(-0.4f, 0f, 0.8f)).transform;
					shot.spreadAngleRight1 = 10f; shot.spreadAngleRight2 = 20f;
					shot.spreadAngleCenter1 = -3f; shot.spreadAngleCenter2 = 3f;
					shot.spreadAngleLeft1 = -10f; shot.spreadAngleLeft2 = -20f;
				}
				SniperController sniper = gc as SniperController;
				if (sniper != null)
					sniper.bulletOrigin2 = Prefabs.Child(g, "Muzzle2", new Vector3(-0.3f, 0f, 1f)).transform;
				g.SetActive(false);
				sw.mainGuns.Add(gc);
			}
			for (int i = 0; i <= (int)SideGunType.FlameThrower; i++)
			{
				SideGunType t = (SideGunType)i;
				GameObject g = Prefabs.Child(guns, "SideGun" + t, Vector3.zero);
				SideGunController sg = g.AddComponent<SideGunController>();
				sg.sideGunType = t;
				sg.bulletFireSound = "SideGunShot";
				sg.bulletOrigin = Prefabs.Child(g, "MuzzleRight", new Vector3(0.6f, 0f, 0.3f)).transform;
				sg.bulletOrigin2 = Prefabs.Child(g, "MuzzleLeft", new Vector3(-0.6f, 0f, 0.3f)).transform;
				g.SetActive(false);
				sw.sideGuns.Add(sg);
			}

			GameObject spells = Prefabs.Child(go, "Spells", Vector3.zero);
			for (int i = 0; i <= (int)SpellType.EMPBlast; i++)
			{
				SpellType t = (SpellType)i;
				GameObject s = Prefabs.Child(spells, "Spell" + t, Vector3.zero);
				SpellController sc;
				switch (t)
				{
					case SpellType.EMPFreeze: sc = s.AddComponent<EmpFreeze>(); ((EmpFreeze)sc).EmpFreezeSound = "EmpFreeze"; break;
					case SpellType.AirStrike: sc = s.AddComponent<AirStrike>(); break;
					case SpellType.ProtectiveShield:
						ProtectiveShield ps = s.AddComponent<ProtectiveShield>();
						ps.shieldCollider = Shield(s, out ps.shieldModel);
						ps.protectiveshieldsound = "ProtectiveShield";
						sc = ps;
						break;
					case SpellType.ReflectiveShield:
						ReflectiveShield rs = s.AddComponent<ReflectiveShield>();
						rs.shieldCollider = Shield(s, out rs.shieldModel);
						rs.reflectiveshieldsound = "ReflectiveShield";
						sc = rs;
						break;
					case SpellType.BulletTime: sc = s.AddComponent<BulletTime>(); break;
					case SpellType.EMPBlast:
						EmpBlast eb = s.AddComponent<EmpBlast>();
						eb.empBlastPrefab = pooler.empBlastPrefab;
						eb.empBlastSound = "EmpBlast";
						sc = eb;
						break;
					default: sc = s.AddComponent<SpellController>(); break;
				}
				sc.spellType = t;
				sc.spellIcon = Prefabs.Spr();
				sw.spells.Add(sc);
			}
			return pc;
		}

		/// <summary>A shield: a trigger around the ship (off until cast) and a hidden model.</summary>
		static Collider Shield(GameObject spell, out GameObject model)
		{
			spell.layer = Prefabs.ShieldLayer;
			model = Prefabs.Child(spell, "ShieldModel", Vector3.zero);
			Prefabs.Model(model);
			model.SetActive(false);
			return Prefabs.Trigger(spell, 1.5f, false);
		}

		/// <summary>
		/// The spell panel: SpellUIController on an always-active object (it watches for a touch
		/// release); the panel canvas with both spell buttons shows near the ship.
		/// </summary>
		static SpellUIController SpellUi(WorldRefs w)
		{
			SpellUIController ui = Ui.Node("SpellUI").AddComponent<SpellUIController>();
			GameObject canvasGo = Ui.Canvas("SpellCanvas", null, false);
			Canvas canvas = canvasGo.GetComponent<Canvas>();
			canvas.scaleFactor = 1f;
			ui.canvas = canvasGo;
			ui.spellCanvas = canvas;
			ui.mainCamera = w.camera;
			ui.offsetX = 0f;
			ui.offsetY = 0.06f;
			ui.speed = 120f;
			ui.qualityPanelWidth = 130f;

			GameObject panel = Ui.Node("SpellPanel", canvasGo.transform);
			ui.spellPanelTransform = Rect(panel);
			ui.qualityMarkerTransform = Rect(Ui.Image(panel.transform, "QualityMarker").gameObject);
			Button b1 = Ui.Button(panel.transform, "Spell1", ui.Spell1);
			Button b2 = Ui.Button(panel.transform, "Spell2", ui.Spell2);
			ui.spell1Image = b1.gameObject.AddComponent<Image>();
			ui.spell2Image = b2.gameObject.AddComponent<Image>();
			ui.spell1CooldownGO = Ui.Node("Spell1Cooldown", b1.transform);
			ui.spell2CooldownGO = Ui.Node("Spell2Cooldown", b2.transform);
			ui.spell1CooldownText = Ui.Text(ui.spell1CooldownGO.transform, "Spell1CooldownText", "0");
			ui.spell2CooldownText = Ui.Text(ui.spell2CooldownGO.transform, "Spell2CooldownText", "0");
			ui.spell1GlowGO = Ui.Image(b1.transform, "Spell1Glow").gameObject;
			ui.spell2GlowGO = Ui.Image(b2.transform, "Spell2Glow").gameObject;
			return ui;
		}
	}
}
