/*
 * Builds the project's ScriptableObject data in code: Master creates a MasterSO and fills it with
 * freshly made ship, gun and spell collections plus drop, spawner and shop assets. Ships, Guns and
 * Spells are table-driven, with one object[] row per entry unboxed column by column into the
 * asset's fields. Each column must therefore hold exactly the boxed type its cast expects: writing
 * 100 instead of 100f, or 0.3 instead of 0.3f, throws InvalidCastException when the table is read.
 * Pdf is separate from Master and builds a weighted DiscretePDF for callers.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.SO;
using MELVANIA.Misc;
using MELVANIA.Enums;

namespace Play
{
	/// <summary>
	/// The ScriptableObject assets of the project (what the MasterSO asset and its sub-assets hold):
	/// ships, guns, spells, drops, spawner parameters and shop packs. A new set on every call.
	/// </summary>
	public static class Data
	{
		/// <summary>Gun data index of each enemy gun (EnemyGunController.gunIndex).</summary>
		public const int EnemyGun = 11, EnemyTurret = 12, EnemyLauncher = 13, EnemyBomb = 14, EnemyLaser = 15;

		/// <summary>
		/// Nothing is cached, so each caller gets its own objects and changes to one set never
		/// reach another. LoadingScene.Managers calls this only to take shopDataSO.
		/// </summary>
		public static MasterSO Master()
		{
			MasterSO m = ScriptableObject.CreateInstance<MasterSO>();
			m.name = "MasterSO";
			m.ships = Ships();
			m.guns = Guns();
			m.spellDatas = Spells();
			// Made with no fields set, so it keeps its defaults.
			m.enemyDataSO = ScriptableObject.CreateInstance<EnemyDataSO>();
			m.spawnerDataSO = ScriptableObject.CreateInstance<SpawnerDataSO>();
			// Five values in a fixed order; any reader that takes them by position depends on that
			// order.
			m.spawnerDataSO.parameters = new List<float> { 4f, 8f, 4f, 50f, 3f };
			m.dropDataSO = Drops();
			m.shopDataSO = Shop();
			m.DockyardDataSO = 0;
			return m;
		}

		/// <summary>
		/// Ship 0 is the base with absolute values (speed in units per frame); ships 1-10 give each
		/// stat as a percentage of it. Ship 10 is the tutorial's.
		/// </summary>
		static ShipDataCollectionSO Ships()
		{
			// name, health, speed, fireRate, rescueSpeed, luck, melleDamage, main gun, side gun, spell 1, spell 2
			object[][] t =
			{
				new object[] { "Base", 100f, 0.3f, 100f, 1f, 1f, 20f, MainGunType.AssaultGun, SideGunType.SMG, SpellType.EMPFreeze, SpellType.ProtectiveShield },
				new object[] { "Skiff", 100f, 100f, 100f, 100f, 100f, 100f, MainGunType.AssaultGun, SideGunType.SMG, SpellType.EMPFreeze, SpellType.ProtectiveShield },
				new object[] { "Corvette", 110f, 105f, 100f, 100f, 100f, 110f, MainGunType.MachineGun, SideGunType.SMG, SpellType.BulletTime, SpellType.ReflectiveShield },
				new object[] { "Frigate", 120f, 95f, 110f, 110f, 100f, 120f, MainGunType.Shotgun, SideGunType.GrenadeLauncher, SpellType.EMPBlast, SpellType.ProtectiveShield },
				new object[] { "Destroyer", 130f, 100f, 110f, 110f, 110f, 130f, MainGunType.Sniper, SideGunType.RocketLauncher, SpellType.EMPFreeze, SpellType.BulletTime },
				new object[] { "Cruiser", 140f, 95f, 120f, 120f, 110f, 140f, MainGunType.LaserCanon, SideGunType.SMG, SpellType.ReflectiveShield, SpellType.EMPBlast },
				new object[] { "Raider", 150f, 110f, 120f, 120f, 120f, 150f, MainGunType.Shotgun, SideGunType.RocketLauncher, SpellType.AirStrike, SpellType.ProtectiveShield },
				new object[] { "Warden", 160f, 105f, 130f, 130f, 120f, 160f, MainGunType.MachineGun, SideGunType.FlameThrower, SpellType.EMPBlast, SpellType.BulletTime },
				new object[] { "Hunter", 170f, 115f, 140f, 130f, 130f, 170f, MainGunType.Sniper, SideGunType.DronePlatform, SpellType.EMPFreeze, SpellType.ReflectiveShield },
				new object[] { "Dreadnought", 200f, 120f, 150f, 150f, 150f, 200f, MainGunType.LaserCanon, SideGunType.RocketLauncher, SpellType.EMPBlast, SpellType.ProtectiveShield },
				new object[] { "Trainer", 100f, 100f, 100f, 100f, 100f, 100f, MainGunType.MachineGun, SideGunType.SMG, SpellType.None, SpellType.None },
			};
			ShipDataCollectionSO c = ScriptableObject.CreateInstance<ShipDataCollectionSO>();
			// The row's position becomes shipIndex, so inserting a row renumbers every ship after
			// it. Trainer stays 10 only while it is the last of eleven rows.
			for (int i = 0; i < t.Length; i++)
			{
				object[] r = t[i];
				ShipDataSO s = ScriptableObject.CreateInstance<ShipDataSO>();
				// The asset name and shipName are the same string, such as "Corvette".
				s.name = s.shipName = (string)r[0];
				s.shipIndex = i;
				// Percentage rows scale ship 0. For example, Corvette's speed of 105 gives 0.3 ×
				// 1.05 = 0.315 units per frame.
				s.health = (float)r[1]; s.speed = (float)r[2]; s.fireRate = (float)r[3];
				s.rescueSpeed = (float)r[4]; s.luck = (float)r[5]; s.melleDamage = (float)r[6];
				s.initialMainGun = (MainGunType)r[7]; s.initialSideGun = (SideGunType)r[8];
				s.initialSpell1 = (SpellType)r[9]; s.initialSpell2 = (SpellType)r[10];
				// A 4x4 texture, so every ship has a non-null texture.
				s.texture = new Texture2D(4, 4);
				c.shipDatas.Add(s);
			}
			return c;
		}

		/// <summary>
		/// Entry 0 is the base gun (absolute: damage, range in units, shots per second, accuracy,
		/// units per second); every other entry is a percentage of it. 1-5 main guns, 6-10 side
		/// guns, 11-15 the enemy guns (see the constants above).
		/// </summary>
		static GunDataCollectionSO Guns()
		{
			// name, damage, range, rate, accuracy, muzzle velocity, main type, side type
			object[][] t =
			{
				new object[] { "Base", 10f, 20f, 4f, 100f, 30f, MainGunType.None, SideGunType.None },
				new object[] { "Assault Gun", 100f, 100f, 100f, 100f, 100f, MainGunType.AssaultGun, SideGunType.None },
				new object[] { "Machine Gun", 60f, 90f, 200f, 80f, 110f, MainGunType.MachineGun, SideGunType.None },
				new object[] { "Shotgun", 70f, 60f, 50f, 60f, 90f, MainGunType.Shotgun, SideGunType.None },
				new object[] { "Sniper", 250f, 150f, 60f, 100f, 160f, MainGunType.Sniper, SideGunType.None },
				new object[] { "Laser Canon", 40f, 100f, 400f, 100f, 160f, MainGunType.LaserCanon, SideGunType.None },
				new object[] { "SMG", 40f, 80f, 150f, 70f, 100f, MainGunType.None, SideGunType.SMG },
				new object[] { "Grenade Launcher", 80f, 70f, 60f, 80f, 70f, MainGunType.None, SideGunType.GrenadeLauncher },
				new object[] { "Rocket Launcher", 100f, 100f, 50f, 90f, 80f, MainGunType.None, SideGunType.RocketLauncher },
				new object[] { "Drone Platform", 50f, 100f, 120f, 90f, 100f, MainGunType.None, SideGunType.DronePlatform },
				new object[] { "Flame Thrower", 30f, 40f, 300f, 60f, 60f, MainGunType.None, SideGunType.FlameThrower },
				new object[] { "Enemy Gun", 50f, 100f, 25f, 100f, 40f, MainGunType.None, SideGunType.None },
				new object[] { "Enemy Turret", 50f, 120f, 35f, 100f, 40f, MainGunType.None, SideGunType.None },
				new object[] { "Enemy Launcher", 150f, 150f, 12f, 100f, 30f, MainGunType.None, SideGunType.None },
				new object[] { "Enemy Drop Bomb", 200f, 100f, 10f, 100f, 10f, MainGunType.None, SideGunType.None },
				new object[] { "Enemy Laser", 30f, 80f, 100f, 100f, 100f, MainGunType.None, SideGunType.None },
			};
			GunDataCollectionSO c = ScriptableObject.CreateInstance<GunDataCollectionSO>();
			// The list is created here before rows are added.
			c.gunDatas = new List<GunDataSO>();
			// The list position is the gun index. Rows 11 to 15 must stay in step with the
			// EnemyGun to EnemyLaser constants. For example, Machine Gun's rate of 200 on the base
			// of 4 is 8 shots per second.
			foreach (object[] r in t)
			{
				GunDataSO g = ScriptableObject.CreateInstance<GunDataSO>();
				g.name = g.gunName = (string)r[0];
				g.damage = (float)r[1]; g.range = (float)r[2]; g.rate = (float)r[3];
				g.accuracy = (float)r[4]; g.muzzleVelocity = (float)r[5];
				g.mainGunType = (MainGunType)r[6]; g.sideGunType = (SideGunType)r[7];
				c.gunDatas.Add(g);
			}
			return c;
		}

		/// <summary>One entry per SpellType, None (the empty slot) included.</summary>
		static SpellDataCollectionSO Spells()
		{
			// type, cooldown, parameter names and values
			object[][] t =
			{
				new object[] { SpellType.None, 0f, "", 0f, "", 0f },
				new object[] { SpellType.EMPFreeze, 20f, "freezeDuration", 3f, "", 0f },
				new object[] { SpellType.AirStrike, 30f, "friendsCount", 3f, "", 0f },
				new object[] { SpellType.ProtectiveShield, 25f, "damageAbsorbed", 50f, "duration", 10f },
				new object[] { SpellType.ReflectiveShield, 25f, "duration", 5f, "", 0f },
				new object[] { SpellType.BulletTime, 20f, "slowDuration", 4f, "slowFactor", 0.4f },
				new object[] { SpellType.EMPBlast, 15f, "damage", 50f, "expansionRate", 15f },
			};
			SpellDataCollectionSO c = ScriptableObject.CreateInstance<SpellDataCollectionSO>();
			foreach (object[] r in t)
			{
				SpellDataSO s = ScriptableObject.CreateInstance<SpellDataSO>();
				// The row's SpellType sets both the type and the asset name, for example
				// "EMPFreeze".
				s.spellType = (SpellType)r[0];
				s.name = s.spellType.ToString();
				s.cooldown = (float)r[1];
				// An unused slot has an empty name and 0. The third name is always empty and
				// parameter3 is never set.
				s.param1Name = (string)r[2]; s.parameter1 = (float)r[3];
				s.param2Name = (string)r[4]; s.parameter2 = (float)r[5];
				s.param3Name = "";
				c.spellDatas.Add(s);
			}
			return c;
		}

		static DropDataSO Drops()
		{
			DropDataSO d = ScriptableObject.CreateInstance<DropDataSO>();
			// Each chance is a fraction of 1.
			d.healthDropChance = 0.1f;
			d.healthAmount = 25;
			d.coinDropChance = 0.7f;
			d.coinAmount = 3;
			d.partDropChance = 0.05f;
			// The three part chances add up to 1.0 (0.4 + 0.3 + 0.3).
			d.individualPartsChance = new List<float> { 0.4f, 0.3f, 0.3f };
			return d;
		}

		static ShopDataSO Shop()
		{
			ShopDataSO s = ScriptableObject.CreateInstance<ShopDataSO>();
			s.conversions = new List<CoinDollarConversion>();
			// Parallel arrays: index i pairs coins[i] with dollars[i]. The loop runs to
			// coins.Length, so a shorter dollars array would throw IndexOutOfRangeException.
			int[] coins = { 1000, 5500, 12000, 30000 };
			float[] dollars = { 0.99f, 4.99f, 9.99f, 19.99f };
			for (int i = 0; i < coins.Length; i++)
				s.conversions.Add(new CoinDollarConversion { productId = "coins_" + coins[i], coins = coins[i], dollars = dollars[i] });
			return s;
		}

		/// <summary>A DiscretePDF with these weights (outcome i has weight w[i]).</summary>
		public static DiscretePDF Pdf(params float[] w)
		{
			DiscretePDF p = new DiscretePDF();
			// The weights are copied into a new list, so later changes to the caller's array do
			// not affect the PDF. Calling Pdf() with no arguments gives an empty weight list.
			p.weights = new List<float>(w);
			return p;
		}
	}
}
