/*
 * Spawns what an enemy leaves on death: an explosion plus a weighted random pickup of coins,
 * health, or a main gun, side gun or spell part. Death places the explosion and hands off to
 * ChoosePickup. ChoosePickup rolls dropTypeChances and, for part drops, a second table, then calls
 * DropPickup or DropCoin, which take objects from Pooler and initialise them. Init must run before
 * any drop, since every pickup reads its amounts from the stored DropDataSO. Dropped counts are
 * added to AnalyticsManager.
 */
using MELVANIA.Enums;
using MELVANIA.SO;
using MELVANIA.Misc;
using UnityEngine;

namespace MELVANIA.Managers
{
	public class DropsManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake, so whichever DropsManager wakes last is the one other code reaches.
		/// </summary>
		public static DropsManager instance;

		DropDataSO dropDataSO;

		public float[] rates;

		/// <summary>
		/// Picks the category in ChoosePickup: index 0 nothing, 1 coin, 2 health, 3 main gun part,
		/// 4 side gun part, 5 spell part. The other three tables pick the type inside a part
		/// category, where 0 also drops nothing.
		/// </summary>
		public DiscretePDF dropTypeChances = new DiscretePDF();
		public DiscretePDF mainGunChances = new DiscretePDF();
		public DiscretePDF sideGunChances = new DiscretePDF();
		public DiscretePDF spellChances = new DiscretePDF();

		/// <summary>
		/// Bounds for each coin's random drift time, and below for its speed; the float overload of
		/// Random.Range can return either bound.
		/// </summary>
		public float coinInitialDriftTimeMin;
		public float coinInitialDriftTimeMax;

		public float coinInitialDriftSpeedMin;
		public float coinInitialDriftSpeedMax;

		public AnimationCurve dropDriftCurve;

		private void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// Call this before Death or DropCoinOnly, because the drop methods read coinAmount and
		/// healthAmount from the stored data.
		/// </summary>
		public void Init(DropDataSO _dropDataSO)
		{
			dropDataSO = _dropDataSO;

			dropTypeChances.Init();
			mainGunChances.Init();
			sideGunChances.Init();
			spellChances.Init();
		}

		public void Drop(Vector3 position, EnemyType enemyType)
		{
			
		}

		public void Death(Vector3 position, ExplosionType explosionType, int minCoinDropCount, int maxCoinDropCount, int minHealthDropCount, int maxHealthDropCount)
		{
			// The explosion is lifted 2 units above the death point; only its position is set
			// here.
			Pooler.instance.GetExplosion(explosionType).transform.position = position + new Vector3(0,2,0);

			ChoosePickup(position, minCoinDropCount, maxCoinDropCount, minHealthDropCount, maxHealthDropCount);
		}

		public void DropCoinOnly(Vector3 position, int minCoinDropCount, int maxCoinDropCount)
		{
			DropCoin(position, minCoinDropCount, maxCoinDropCount);
		}

		void ChoosePickup(Vector3 position, int minCoinDropCount, int maxCoinDropCount, int minHealthDropCount, int maxHealthDropCount)
		{
			// In the tutorial, a passed coinDropChance roll gives coins and skips the table; a
			// failed roll falls through to the normal roll below.
			if (RunManager.instance.inTutorial && HelperFunctions.ChanceChecker(dropDataSO.coinDropChance))
			{
				DropCoin(position, minCoinDropCount, maxCoinDropCount);
				return;
			}

			switch (dropTypeChances.Random())
			{
				case 0:
					break;
				case 1: //coin
					DropCoin(position, minCoinDropCount, maxCoinDropCount);
					break;
				case 2: //Health
					DropPickup(position, PickupType.Health);
					break;
				case 3: //MainGun
					{
						// A main gun drop needs a second roll, and index 0 here spawns nothing
						// even though the category roll chose main gun.
						switch (mainGunChances.Random())
						{
							case 0:
								break;
							case 1:
								DropPickup(position, PickupType.MainGunPart, MainGunType.AssaultGun);
								break;
							case 2:
								DropPickup(position, PickupType.MainGunPart, MainGunType.MachineGun);
								break;
							case 3:
								DropPickup(position, PickupType.MainGunPart, MainGunType.Shotgun);
								break;
							case 4:
								DropPickup(position, PickupType.MainGunPart, MainGunType.Sniper);
								break;
							case 5:
								DropPickup(position, PickupType.MainGunPart, MainGunType.LaserCanon);
								break;
						}
						break;
					}
				case 4: //SideGun
					{
						switch (sideGunChances.Random())
						{
							case 0:
								break;
							case 1:
								DropPickup(position, PickupType.SideGunPart, MainGunType.None, SideGunType.SMG);
								break;
							case 2:
								DropPickup(position, PickupType.SideGunPart, MainGunType.None, SideGunType.GrenadeLauncher);
								break;
							case 3:
								DropPickup(position, PickupType.SideGunPart, MainGunType.None, SideGunType.RocketLauncher);
								break;
							case 4:
								DropPickup(position, PickupType.SideGunPart, MainGunType.None, SideGunType.DronePlatform);
								break;
							case 5:
								DropPickup(position, PickupType.SideGunPart, MainGunType.None, SideGunType.FlameThrower);
								break;
						}
						break;
					}
				case 5: //Spell
					{
						switch (spellChances.Random())
						{
							case 0:
								break;
							case 1:
								DropPickup(position, PickupType.SpellPart, MainGunType.None, SideGunType.None, SpellType.EMPFreeze);
								break;
							case 2:
								DropPickup(position, PickupType.SpellPart, MainGunType.None, SideGunType.None, SpellType.AirStrike);
								break;
							case 3:
								DropPickup(position, PickupType.SpellPart, MainGunType.None, SideGunType.None, SpellType.ProtectiveShield);
								break;
							case 4:
								DropPickup(position, PickupType.SpellPart, MainGunType.None, SideGunType.None, SpellType.ReflectiveShield);
								break;
							case 5:
								DropPickup(position, PickupType.SpellPart, MainGunType.None, SideGunType.None, SpellType.BulletTime);
								break;
							case 6:
								DropPickup(position, PickupType.SpellPart, MainGunType.None, SideGunType.None, SpellType.EMPBlast);
								break;
						}
						break;
					}


			}
		}

		void DropPickup(Vector3 position, PickupType pickupType, MainGunType mainGunType = MainGunType.None, SideGunType sideGunType = SideGunType.None, SpellType spellType = SpellType.None)
		{
			if (pickupType == PickupType.Health)
			{
				GameObject pickupHealth = Pooler.instance.GetPickup(pickupType);

				pickupHealth.transform.position = HelperFunctions.Grounded(position);

				pickupHealth.GetComponent<MELVANIA.Pickup.PickupHealth>().Init(dropDataSO.healthAmount);

				AnalyticsManager.instance.runHealthDropped++;
			}

			// A part spawns only when at least one of the three types is set, so a part request
			// with all three at None spawns nothing.
			if (pickupType == PickupType.MainGunPart || pickupType == PickupType.SideGunPart || pickupType == PickupType.SpellPart)
			{

				if (mainGunType != MainGunType.None || sideGunType != SideGunType.None || spellType != SpellType.None)
				{
					GameObject pickupPart = Pooler.instance.GetPickup(pickupType);

					pickupPart.transform.position = HelperFunctions.Grounded(position);

					pickupPart.GetComponent<MELVANIA.Pickup.PickupPart>().PartInit(mainGunType, sideGunType, spellType);

					AnalyticsManager.instance.runPickupsDropped++;
				}
			}
		}

		void DropCoin(Vector3 position, int minCoinDropCount, int maxCoinDropCount)
		{
			// The int overload of Random.Range excludes its maximum, so the +1 makes
			// maxCoinDropCount reachable: with 2 and 4 the count is 2, 3 or 4.
			int count = Random.Range(minCoinDropCount, maxCoinDropCount + 1);

			// One angle is used per coin, read as angles[i] for the i-th coin.
			int[] angles = DropsSpreader.GetAngles(count);

			if (AnalyticsManager.instance != null)
			{
				AnalyticsManager.instance.runGoldDropped += count;
			}

			for (int i = 0; i < count; i++)
			{
				GameObject pickup = Pooler.instance.GetPickup(PickupType.Coin);

				pickup.transform.position = HelperFunctions.High(position);

				// Each coin gets its own drift time and speed, drawn from the ranges in the
				// inspector fields.
				pickup.GetComponent<MELVANIA.Pickup.PickupCoin>().Init(dropDataSO.coinAmount, angles[i], Random.Range(coinInitialDriftTimeMin, coinInitialDriftTimeMax), Random.Range(coinInitialDriftSpeedMin, coinInitialDriftSpeedMax));	
			}
		}

		void DropHealth(Vector3 position, int minHealthDropCount, int maxHealthDropCount)
		{

		}

	}
}
