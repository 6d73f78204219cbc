/*
 * Builds every pooled, formation and enemy prefab at runtime through Engine.Prefab and records
 * each one by name in a dictionary shared with the caller. Pool must run first, because it stores
 * that dictionary and the MasterSO in static fields that Prefab and Enemy read later. Formations
 * must run before Enemies, because Enemy looks up each preferred formation as "Formation" plus its
 * short name. Within Enemies, each Enemy call creates the controller and its empty guns list, and
 * the EGun calls after it fill that list. The public helpers Tex, Spr, Model, Child and Trigger
 * are also called by World and TutorialScene.
 */
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy.Controllers;
using MELVANIA;
using MELVANIA.Enemy;
using MELVANIA.Enums;
using MELVANIA.Formation;
using MELVANIA.Gun;
using MELVANIA.Misc;
using MELVANIA.Pickup;
using MELVANIA.SO;
using MELVANIA.Spell;

namespace Play
{
	/// <summary>
	/// The prefabs of the run (what the project's prefab assets hold): pooled bullets, pickups,
	/// explosions, cloud and EMP blast, the formation leader, the 26 formations and every enemy
	/// kind. Art is blank placeholders. Everything lands in WorldRefs.prefabs by name.
	/// </summary>
	static class Prefabs
	{
		/// <summary>Layers the layer masks of the scripts use.</summary>
		public const int PlayerLayer = 8, IslandLayer = 9, PickupLayer = 10, ShieldLayer = 11, EnemyLayer = 12;

		/// <summary>
		/// Name-to-prefab map handed in by Pool and written by every Prefab call. A repeated name
		/// overwrites the earlier entry. It is null until Pool runs, so building any prefab before
		/// Pool throws NullReferenceException.
		/// </summary>
		static Dictionary<string, GameObject> all;
		/// <summary>
		/// Set by Pool and read by Enemy for enemyDataSO, so Enemies only works after Pool.
		/// </summary>
		static MasterSO master;

		// ---------------------------------------------------------------- placeholders

		public static Texture2D Tex() { return new Texture2D(4, 4); }
		/// <summary>
		/// Covers the whole 4x4 texture with its pivot at the centre, so every sprite here gets its
		/// own fresh texture.
		/// </summary>
		public static Sprite Spr() { return Sprite.Create(Tex(), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f)); }
		/// <summary>
		/// Each element is a separate sprite with its own texture; n of 0 gives an empty array.
		/// </summary>
		public static Sprite[] Sprs(int n) { Sprite[] s = new Sprite[n]; for (int i = 0; i < n; i++) s[i] = Spr(); return s; }

		/// <summary>A MeshRenderer with its own blank material.</summary>
		public static MeshRenderer Model(GameObject go)
		{
			MeshRenderer r = go.AddComponent<MeshRenderer>();
			// Each call creates a new Material, so changing one renderer's texture or colour does
			// not affect any other.
			r.material = new Material(Shader.Find("Standard"));
			r.material.mainTexture = Tex();
			return r;
		}

		/// <summary>A child object at a local position (rotation identity unless yaw given).</summary>
		public static GameObject Child(GameObject parent, string name, Vector3 pos, float yaw = 0f)
		{
			GameObject go = new GameObject(name);
			// With worldPositionStays false, the local position and rotation set next are relative
			// to the parent rather than kept from world space.
			go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = pos;
			// Yaw turns the child about the y axis; the heavy fighter's two extra muzzles use -20
			// and 20 to point outward.
			go.transform.localRotation = Quaternion.Euler(0f, yaw, 0f);
			return go;
		}

		/// <summary>
		/// Passing on as false leaves the collider disabled; EGun does this for guns without
		/// health, and the shields in World do it until a cast.
		/// </summary>
		public static SphereCollider Trigger(GameObject go, float radius, bool on = true)
		{
			SphereCollider c = go.AddComponent<SphereCollider>();
			c.isTrigger = true;
			c.radius = radius;
			c.enabled = on;
			return c;
		}

		/// <summary>
		/// Every prefab in this file passes through here, which is what puts it into the shared
		/// dictionary under its name.
		/// </summary>
		static GameObject Prefab(string name)
		{
			GameObject go = Engine.Prefab(name);
			all[name] = go;
			return go;
		}

		// ---------------------------------------------------------------- pooler

		/// <summary>The pooled prefabs, in the Pooler's arrays indexed by enum value (0 stays empty).</summary>
		public static void Pool(Pooler pooler, Dictionary<string, GameObject> dict, MasterSO m)
		{
			all = dict;
			master = m;
			// The loop casts each index back to BulletType, so array slots line up with the enum
			// only while its values run 0..count-1. Slot 0 is never filled and stays null.
			int bullets = System.Enum.GetValues(typeof(BulletType)).Length;
			pooler.bulletPrefabs = new GameObject[bullets];
			for (int i = 1; i < bullets; i++)
			{
				BulletType t = (BulletType)i;
				string n = t.ToString();
				GameObject b = Prefab("Bullet" + n);
				if (n.StartsWith("EnemyDropBomb"))
				{
					// A drop bomb is a crosshair on the ground that explodes; it has no collider.
					EnemyDropBombController d = b.AddComponent<EnemyDropBombController>();
					// Converts the layer number into a mask bit: 1 << 8 = 256.
					d.playerLayer = 1 << PlayerLayer;
					GameObject cross = Child(b, "Crosshair", Vector3.zero);
					cross.AddComponent<SpriteRenderer>().sprite = Spr();
					d.crosshair = cross.transform;
				}
				else
				{
					// EnemyRocket is tested before the general Enemy prefix because rocket names
					// also start with "Enemy"; swapping the order would give rockets the plain
					// bullet controller.
					if (n.StartsWith("EnemyRocket"))
						b.AddComponent<EnemyRocketController>();
					else if (n.StartsWith("Enemy"))
						b.AddComponent<EnemyBulletController>();
					else
						b.AddComponent<PlayerBulletController>();
					// Rockets get a 0.35 hit radius and all other non-bomb bullets get 0.25.
					Trigger(b, n.StartsWith("EnemyRocket") ? 0.35f : 0.25f);
					Model(b);
				}
				pooler.bulletPrefabs[i] = b;
			}

			// Sized 6 for the PickupType slots assigned below; slots not assigned stay null.
			pooler.pickupPrefabs = new GameObject[6];
			pooler.pickupPrefabs[(int)PickupType.Coin] = Pickup<PickupCoin>("PickupCoin", "CoinPicked");
			pooler.pickupPrefabs[(int)PickupType.Health] = Pickup<PickupHealth>("PickupHealth", "HealthPicked");
			pooler.pickupPrefabs[(int)PickupType.MainGunPart] = Part<PickupPart>("PickupMainGunPart");
			pooler.pickupPrefabs[(int)PickupType.SideGunPart] = Part<PickupPart>("PickupSideGunPart");
			pooler.pickupPrefabs[(int)PickupType.SpellPart] = Part<PickupPart>("PickupSpellPart");
			// "Crate" is a second name for the existing main gun part prefab, not a new object.
			all["Crate"] = pooler.pickupPrefabs[(int)PickupType.MainGunPart];
			// Registered only in the dictionary and not in the pooler; TutorialScene fetches it as
			// "CrateTutorial".
			Part<PickupPartTutorial>("CrateTutorial");

			pooler.explosionPrefabs = new GameObject[4];
			// Fills slots 1..3, naming each prefab from its ExplosionType, for example "Explosion"
			// plus the enum name; slot 0 stays null.
			for (int i = 1; i < 4; i++)
			{
				GameObject e = Prefab("Explosion" + (ExplosionType)i);
				Model(e);
				e.AddComponent<ParticleSystem>();
				pooler.explosionPrefabs[i] = e;
			}

			GameObject cloud = Prefab("Cloud");
			CloudController cc = cloud.AddComponent<CloudController>();
			// Negative speed, matching the pickups, so clouds drift the same way as the ocean
			// drops.
			cc.movementSpeed = -6f;
			cc.sprites = Sprs(3);
			cc.spriteRenderer = cloud.AddComponent<SpriteRenderer>();
			pooler.cloudPrefab = cloud;

			GameObject emp = Prefab("EmpBlast");
			EmpBlastController ec = emp.AddComponent<EmpBlastController>();
			ec.maxExpansion = 10f;
			// Starts at radius 0.01; the blast controller takes it from there using maxExpansion
			// 10.
			ec.sphereCollider = Trigger(emp, 0.01f);
			GameObject ring = Child(emp, "BlastModel", Vector3.zero);
			Model(ring);
			ec.blastModel = ring.transform;
			pooler.empBlastPrefab = emp;
		}

		static GameObject Pickup<T>(string name, string sound) where T : PickupBase
		{
			GameObject go = Prefab(name);
			go.layer = PickupLayer;
			// The component type comes from the caller, so Part can reuse this setup for
			// PickupPart and PickupPartTutorial.
			T p = go.AddComponent<T>();
			// Drops scroll down the screen with the ocean (+z * negative speed).
			p.movementSpeed = -3f;
			p.pickupSound = sound;
			Trigger(go, 0.4f);
			Model(go);
			return go;
		}

		static GameObject Part<T>(string name) where T : PickupPart
		{
			// Pickup already added T and a MeshRenderer via Model, so GetComponent below finds
			// that same component and crateRenderer reuses that renderer.
			GameObject go = Pickup<T>(name, "PartPicked");
			T p = go.GetComponent<T>();
			// Icon arrays hold 6 main gun, 6 side gun and 7 spell sprites.
			p.mainGunIcons = Sprs(6);
			p.sideGunIcons = Sprs(6);
			p.spellIcons = Sprs(7);
			p.mainGunCrateTex = Tex();
			p.sideGunCrateTex = Tex();
			p.spellCrateTex = Tex();
			p.crateRenderer = go.GetComponent<MeshRenderer>();
			// The icon sprite sits 1 unit above the crate.
			GameObject icon = Child(go, "Icon", new Vector3(0f, 1f, 0f));
			p.spriteRenderer = icon.AddComponent<SpriteRenderer>();
			return go;
		}

		// ---------------------------------------------------------------- formations

		/// <summary>The formation leader: rides a spline; its end event is a listener on the prefab.</summary>
		public static GameObject Leader()
		{
			GameObject go = Prefab("FormationLeader");
			EnemyFormationLeader leader = go.AddComponent<EnemyFormationLeader>();
			SplineController sc = go.AddComponent<SplineController>();
			// The spline's end event is wired to the leader on the same prefab, so copies of the
			// prefab carry the listener.
			sc.OnEndReached.AddListener(leader.CurvyOnEndListener);
			return go;
		}

		/// <summary>
		/// One prefab per formation class: enemy count (as its rows spawn) and rating; the Multi
		/// formations put each enemy of a row on two splines of the Spawner.
		/// </summary>
		public static List<GameObject> Formations()
		{
			// Each call also registers the prefab under its class name; the arguments are enemy
			// count and difficulty rating.
			var list = new List<GameObject>();
			Form<FormationSingle>(list, 1, 1f);
			Form<FormationStraight3>(list, 3, 0.5f);
			Form<FormationStraight4>(list, 4, 0.5f);
			Form<FormationStraight5>(list, 5, 0.6f);
			Form<FormationStraight6>(list, 6, 0.6f);
			Form<FormationStraight8>(list, 8, 0.7f);
			Form<FormationV>(list, 5, 0.8f);
			Form<FormationVSmall>(list, 3, 0.6f);
			Form<FormationArrow>(list, 5, 0.8f);
			Form<FormationArrowSmall>(list, 3, 0.6f);
			Form<FormationDelta>(list, 4, 0.7f);
			Form<FormationDeltaInverted>(list, 4, 0.7f);
			Form<FormationDiamond>(list, 5, 0.8f);
			Form<FormationHollowDiamond>(list, 4, 0.7f);
			Form<FormationDoubleLeft>(list, 2, 0.5f);
			Form<FormationDoubleRight>(list, 2, 0.5f);
			Form<FormationEchleonLeft>(list, 3, 0.6f);
			Form<FormationEchleonRight>(list, 3, 0.6f);
			Form<FormationParallel3>(list, 6, 0.7f);
			Form<FormationMine>(list, 1, 0.5f);
			// The last two numbers are Spawner spline indices; for example, Multi4 puts each row's
			// enemies on the S-curves 3 and 4.
			Multi<FormationMulti2>(list, 2, 0.6f, 1, 2);
			Multi<FormationMulti4>(list, 4, 0.7f, 3, 4);
			Multi<FormationMulti6>(list, 6, 0.8f, 1, 2);
			Multi<FormationMulti8>(list, 8, 0.8f, 3, 4);
			Multi<FormationMulti10>(list, 10, 0.9f, 1, 2);
			Multi<FormationMulti12>(list, 12, 1f, 5, 6);
			return list;
		}

		static T Form<T>(List<GameObject> list, int count, float rating) where T : FormationBase
		{
			// Named by class, for example "FormationVSmall", which is the key Enemy builds from
			// "VSmall".
			GameObject go = Prefab(typeof(T).Name);
			T f = go.AddComponent<T>();
			f.count = count;
			f.formationDifficultyRating = rating;
			list.Add(go);
			return f;
		}

		/// <summary>
		/// The constraint means every type passed here is FormationMulti2 or derives from it, which
		/// is what gives access to the two spline index fields.
		/// </summary>
		static void Multi<T>(List<GameObject> list, int count, float rating, int first, int second) where T : FormationMulti2
		{
			T f = Form<T>(list, count, rating);
			f.firstSplineIndex = first;
			f.secondSplineIndex = second;
		}

		// ---------------------------------------------------------------- enemies

		/// <summary>
		/// Every enemy kind (J7, J10). Spline indices: 0 centre, 1 left, 2 right, 3/4 S-curves,
		/// 5/6 diagonal sweeps, 7 U-turn, 8 island lane, 9 crossing near the top.
		/// Returns the Spawner's enemies (air, ocean, island) and fills landEnemies.
		/// </summary>
		public static List<GameObject> Enemies(List<GameObject> landEnemies)
		{
			var enemies = new List<GameObject>();
			EnemyController e;

			// The arguments are rating, max health, speed, minimum and maximum coins,
			// space-separated formation names, then the preferred spline indices.
			e = Enemy<EnemyController>(enemies, "EnemyFighter", EnemyType.Air, 1f, 20f, 6f, 1, 3,
				"Single Straight3 Straight4 Straight5 VSmall V Arrow ArrowSmall EchleonLeft EchleonRight DoubleLeft DoubleRight Delta Multi2 Multi4",
				0, 1, 2, 3, 4, 5, 6, 7);
			// The arguments are burst size and wait count; an x of 0 centres the gun at z 0.4, and
			// hp 0 gives no health and a disabled collider.
			EGun<EnemyGunController>(e, "Gun", Data.EnemyGun, BulletType.EnemyType1, 3, 2, 0f, 0f);

			e = Enemy<EnemyController>(enemies, "EnemyHeavyFighter", EnemyType.Air, 2f, 50f, 4.5f, 2, 4,
				"Single Straight3 Diamond HollowDiamond DeltaInverted Parallel3 Multi6", 0, 1, 2, 3, 4, 7);
			// The extra origins are added to the list that EGun created empty.
			EnemyGunController spread = EGun<EnemyGunController>(e, "Gun", Data.EnemyGun, BulletType.EnemyType2, 2, 3, 0f, 0f);
			spread.extraBulletOrigins.Add(Child(spread.gameObject, "MuzzleLeft", new Vector3(-0.3f, 0f, 0.5f), -20f).transform);
			spread.extraBulletOrigins.Add(Child(spread.gameObject, "MuzzleRight", new Vector3(0.3f, 0f, 0.5f), 20f).transform);

			e = Enemy<EnemyController>(enemies, "EnemyRocketPlane", EnemyType.Air, 2.5f, 40f, 4f, 2, 5,
				"Single Straight3 DoubleLeft DoubleRight Multi2", 0, 1, 2, 5, 6, 7);
			EnemyLauncherController launcher = EGun<EnemyLauncherController>(e, "Launcher", Data.EnemyLauncher, BulletType.EnemyRocket1, 1, 1, 0f, 0f);
			launcher.explosionRadius = 1.5f;
			launcher.slerpFactor = 0.04f;

			e = Enemy<EnemyController>(enemies, "EnemyBomber", EnemyType.Air, 3f, 80f, 3f, 3, 6,
				"Single Straight3 Multi2", 0, 1, 2, 3, 4);
			EnemyDropBombShooterController bomb = EGun<EnemyDropBombShooterController>(e, "BombBay", Data.EnemyBomb, BulletType.EnemyDropBomb1, 1, 1, 0f, 0f);
			bomb.explosionRadius = 2f;
			bomb.ifTargetPlayer = true;
			bomb.startingScale = 3f;
			bomb.endScale = 1f;
			bomb.flightTime = 1.5f;

			e = Enemy<EnemyController>(enemies, "EnemyBoat", EnemyType.Ocean, 1.5f, 30f, 3.5f, 1, 3,
				"Single Straight3 Straight6 Straight8 Parallel3 Multi8 Multi10 Multi12", 0, 1, 2, 3, 4);
			EGun<EnemyGunController>(e, "Gun", Data.EnemyGun, BulletType.EnemyType3, 3, 3, 0f, 0f);

			// Gunship: two turrets with their own health bars, a bow that only rams.
			e = Enemy<EnemyController>(enemies, "EnemyGunship", EnemyType.Ocean, 4f, 120f, 2.5f, 3, 6, "Single Multi2", 0, 1, 2);
			// An x of -0.9 places the turret at z -0.2, and health 40 turns its collider on and
			// gives it its own health bar.
			EGun<EnemyGunController>(e, "TurretLeft", Data.EnemyTurret, BulletType.EnemyType4, 4, 2, -0.9f, 40f);
			EGun<EnemyGunController>(e, "TurretRight", Data.EnemyTurret, BulletType.EnemyType4, 4, 2, 0.9f, 40f);
			GameObject bow = Child(e.gameObject, "Bow", new Vector3(0f, 0f, 1.2f));
			Trigger(bow, 0.6f);
			// The bow collider relays hits to the gunship's controller but has no gun.
			bow.AddComponent<PlayerMelleHitRelay>().enemyController = e;

			e = Enemy<EnemyController>(enemies, "EnemyLaserShip", EnemyType.Ocean, 3.5f, 90f, 2.5f, 2, 5, "Single Multi2", 1, 2, 0);
			// The laser fires no pooled bullet, hence BulletType.None.
			EnemyLaserController laser = EGun<EnemyLaserController>(e, "Laser", Data.EnemyLaser, BulletType.None, 8, 8, 0f, 0f);
			laser.beamWidth = 1;
			laser.beamHeight = 1;
			laser.lineRenderer = laser.gameObject.AddComponent<LineRenderer>();
			// Player and island layers together: 256 + 512 = 768.
			laser.laserBlockLayerMask = (1 << PlayerLayer) | (1 << IslandLayer);

			// The coin ship prefers spline 9 first, then the diagonal sweeps 5 and 6.
			Enemy<EnemyCoinShipController>(enemies, "EnemyCoinShip", EnemyType.Ocean, 2f, 60f, 4f, 1, 2, "Single", 9, 5, 6);

			// The mine drops no coins and uses only FormationMine.
			EnemyMineController mine = Enemy<EnemyMineController>(enemies, "EnemyMine", EnemyType.Ocean, 2f, 10f, 3f, 0, 0, "Mine", 0, 1, 2);
			mine.explosionRadius = 3f;
			mine.mineBlastDamage = 25f;
			mine.melleReturnDamage = 15f;
			mine.formationHorizontalOffset = 4f;

			Enemy<EnemyDestructible>(enemies, "EnemyDestructible", EnemyType.Ocean, 1.5f, 30f, 3f, 0, 0, "Single Straight3 Multi4", 0, 1, 2);

			Lifeboat(enemies);
			Island(enemies);

			// An empty formation string gives an empty preferredFormations list, and no spline
			// arguments give an empty index list.
			e = Enemy<EnemyLandController>(landEnemies, "LandTurret", EnemyType.Land, 1.5f, 40f, 0f, 1, 3, "");
			EGun<EnemyGunController>(e, "Gun", Data.EnemyTurret, BulletType.EnemyType5, 3, 3, 0f, 0f);
			e = Enemy<EnemyLandController>(landEnemies, "LandRocketTurret", EnemyType.Land, 2.5f, 60f, 0f, 2, 4, "");
			launcher = EGun<EnemyLauncherController>(e, "Launcher", Data.EnemyLauncher, BulletType.EnemyRocket2, 1, 2, 0f, 0f);
			launcher.explosionRadius = 1.5f;
			launcher.slerpFactor = 0.04f;
			return enemies;
		}

		/// <summary>
		/// An enemy prefab: controller, model (raised for aircraft), health bar, dropper and a hit
		/// box relay at ground level where bullets fly. Formations are named without "Formation".
		/// </summary>
		static T Enemy<T>(List<GameObject> list, string name, EnemyType type, float rating, float hp, float speed,
			int coinMin, int coinMax, string formations, params int[] splines) where T : EnemyController
		{
			GameObject go = Prefab(name);
			go.layer = EnemyLayer;
			list.Add(go);
			T e = go.AddComponent<T>();
			bool air = type == EnemyType.Air;
			e.enemyType = type;
			e.enemyData = master.enemyDataSO;
			e.baseEnemyDifficultyRating = rating;
			e.maxHealth = hp;
			e.speed = speed;
			// Every non-Air type counts as a ship, including Land and Island.
			e.isShip = !air;
			e.melleReturnDamage = 5f;
			e.formationVerticalOffset = 0.6f;
			e.formationHorizontalOffset = 1.6f;
			e.bankDamping = 20f;
			e.lerpFactor = 0.25f;
			e.slerpFactor = 0.25f;
			e.bulletImpactSound = "BulletImpact";
			e.guns = new List<EnemyGunController>();
			e.preferredFormations = new List<GameObject>();
			// Splitting with RemoveEmptyEntries ignores extra spaces. A name with no matching
			// formation prefab throws KeyNotFoundException.
			foreach (string f in formations.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
				e.preferredFormations.Add(all["Formation" + f]);
			e.preferredSplineIndices = new List<int>(splines);

			// Aircraft models sit 3 units up, while the hit box below stays at y 0, the height
			// where bullets fly.
			GameObject model = Child(go, "Model", new Vector3(0f, air ? 3f : 0f, 0f));
			Model(model);
			e.enemyModel = model.transform;

			// Islands and lifeboats skip the standard health bar and hit box; Lifeboat and Island
			// add their own GUI and triggers instead.
			if (type != EnemyType.Island && typeof(T) != typeof(EnemyLifeboatController))
			{
				EnemyGUI gui = go.AddComponent<EnemyGUI>();
				Bar(gui, 80, 8, 0.03f);
				e.enemyGUI = gui;
				GameObject hit = Child(go, "HitBox", Vector3.zero);
				// Ocean enemies rated 3 or higher (gunship 4, laser ship 3.5) get radius 1; all
				// others get 0.7.
				Trigger(hit, type == EnemyType.Ocean && rating >= 3f ? 1f : 0.7f);
				hit.AddComponent<EnemyTriggerRelay>().enemyController = e;
			}

			// Every enemy gets a dropper, including islands and lifeboats, with 0 to 1 health
			// drops.
			EnemyDropper d = go.AddComponent<EnemyDropper>();
			d.enemyDeathSound = "EnemyDeath";
			d.explosionType = ExplosionType.EnemyDeath;
			d.minCoinDropCount = coinMin;
			d.maxCoinDropCount = coinMax;
			d.minHealthDropCount = 0;
			d.maxHealthDropCount = 1;
			e.enemyDropper = d;
			return e;
		}

		/// <summary>
		/// Shared by Enemy and Lifeboat; Lifeboat passes an EnemyLifeboatGUI here.
		/// </summary>
		static void Bar(EnemyGUI gui, int width, int height, float offset)
		{
			gui.enemyHealthbarBack = Tex();
			gui.enemyHealthbarFront = Tex();
			gui.width = width;
			gui.height = height;
			gui.positionOffset = offset;
		}

		/// <summary>
		/// An enemy gun facing the enemy's way of travel, with the collider the gun script needs
		/// (on only for a turret with health, which also gets its own health bar).
		/// </summary>
		static T EGun<T>(EnemyController e, string name, int gunIndex, BulletType bullet, int burst, int wait, float x, float hp) where T : EnemyGunController
		{
			// A centred gun (x = 0) sits forward at z 0.4; an offset turret sits behind centre at
			// z -0.2.
			GameObject go = Child(e.gameObject, name, new Vector3(x, 0f, x == 0f ? 0.4f : -0.2f));
			T g = go.AddComponent<T>();
			g.gunIndex = gunIndex;
			g.bulletType = bullet;
			g.bulletsInOneBurst = burst;
			g.bulletsInWaitTime = wait;
			g.bulletFireSound = "EnemyShot";
			g.bulletOrigin = Child(go, "Muzzle", new Vector3(0f, 0f, 0.5f)).transform;
			g.extraBulletOrigins = new List<Transform>();
			g.hasHealth = hp > 0f;
			// Without health the gun keeps health 1, and its collider below stays disabled.
			g.health = hp > 0f ? hp : 1f;
			Trigger(go, 0.5f, hp > 0f);
			if (hp > 0f)
			{
				EnemyGunGUI gui = go.AddComponent<EnemyGunGUI>();
				gui.enemyHealthbarBack = Tex();
				gui.enemyHealthbarFront = Tex();
				gui.width = 50;
				gui.height = 6;
				gui.positionOffset = 0.02f;
				g.enemyGunGUI = gui;
			}
			// This relies on Enemy having created the guns list; the gun must be added after its
			// enemy is built.
			e.guns.Add(g);
			return g;
		}

		/// <summary>The lifeboat: a touch area fills its radial rescue meter (J10).</summary>
		static void Lifeboat(List<GameObject> enemies)
		{
			// Health 1, no coins and no hit box, since Enemy skips those for
			// EnemyLifeboatController.
			EnemyLifeboatController b = Enemy<EnemyLifeboatController>(enemies, "Lifeboat", EnemyType.Ocean, 2f, 1f, 2.5f, 0, 0,
				"Single Straight3 Multi2", 0, 1, 2);
			b.rescueSpeed = 1f;
			// Overrides the 5 that Enemy sets, so touching a lifeboat does no return damage.
			b.melleReturnDamage = 0f;
			EnemyLifeboatGUI gui = b.gameObject.AddComponent<EnemyLifeboatGUI>();
			Bar(gui, 60, 6, 0.03f);
			GameObject canvas = Ui.Canvas("RescueCanvas", b.transform);
			// The radial fill starts at 0.
			gui.radialFill = Ui.Image(canvas.transform, "RescueFill", 0f);
			b.enemyGUI = gui;
			GameObject area = Child(b.gameObject, "RescueArea", Vector3.zero);
			// The rescue area, radius 1.5, carries both the touch relay and the rescue relay.
			Trigger(area, 1.5f);
			area.AddComponent<PlayerTouchRelay>().enemyController = b;
			area.AddComponent<LifeboatRescueRelay>();
		}

		/// <summary>
		/// The island: scaled at random and set beside the lane, rocks that only hit back, a body
		/// that returns ramming damage, and spawn points for a land enemy.
		/// </summary>
		static void Island(List<GameObject> enemies)
		{
			// The island uses only spline 8, the island lane.
			IslandController i = Enemy<IslandController>(enemies, "Island", EnemyType.Island, 2f, 1000f, 3f, 0, 0, "Single", 8);
			i.melleReturnDamage = 10f;
			i.minScale = 0.8f;
			i.maxScale = 1.2f;
			i.screenWidth = 14f;
			i.minPlayerPassageWidth = 4f;
			i.minIslandAppearWidth = 3f;
			i.leftExtend = 2.5f;
			i.rightExtend = 2.5f;
			i.islandVariationChance = Data.Pdf(1f, 1f, 2f);
			// The model is the child created by Enemy; rock groups and spawn points are parented
			// to it, so they follow its transform.
			GameObject model = i.enemyModel.gameObject;
			i.group1 = Child(model, "Group1", new Vector3(-1f, 0f, 0f));
			i.group2 = Child(model, "Group2", new Vector3(1f, 0f, 0f));
			i.spawnPoints = new List<Transform>();
			Vector3[] points = { new Vector3(-1.2f, 0f, 0.5f), new Vector3(0f, 0f, -0.8f), new Vector3(1.2f, 0f, 0.3f) };
			for (int k = 0; k < points.Length; k++)
				i.spawnPoints.Add(Child(model, "SpawnPoint" + (k + 1), points[k]).transform);

			GameObject body = Child(i.gameObject, "HitTrigger", Vector3.zero);
			// Both island triggers sit on IslandLayer, the layer included in the laser's block
			// mask.
			body.layer = IslandLayer;
			Trigger(body, 2.5f);
			body.AddComponent<IslandHitTrigger>().enemyController = i;
			// The field holds the body trigger's Transform rather than its collider.
			i.triggerCollider = body.transform;

			// The rocks trigger sits off the island's rear right at x 2.2, z -2.2.
			GameObject rocks = Child(i.gameObject, "RocksTrigger", new Vector3(2.2f, 0f, -2.2f));
			rocks.layer = IslandLayer;
			Trigger(rocks, 0.8f);
			rocks.AddComponent<IslandRocksTrigger>().enemyController = i;
			i.rockTriggerCollider = rocks.transform;
		}
	}
}
