/*
 * Lists every bullet kind, grouped as enemy shots, enemy rockets, enemy dropped bombs, then player
 * weapons.
 */
namespace MELVANIA.Enums
{
    public enum BulletType
    {
        /// <summary>
        /// None is zero, so an unset or default field reads as None.
        /// </summary>
        None,

		EnemyType1,
		EnemyType2,
		EnemyType3,
		EnemyType4,
		EnemyType5,
		EnemyType6,
		EnemyType7,
		EnemyType8,
		EnemyType9,
		EnemyType10,
		EnemyType11,
		EnemyType12,
		EnemyType13,
		EnemyType14,
		EnemyType15,
		EnemyType16,
		EnemyType17,
		EnemyType18,
		EnemyType19,
		EnemyType20,
		EnemyRocket1,
		EnemyRocket2,
		EnemyRocket3,
		EnemyRocket4,
		EnemyRocket5,
		EnemyDropBomb1,
		EnemyDropBomb2,
		EnemyDropBomb3,
		EnemyDropBomb4,
		EnemyDropBomb5,

		PlayerBasic,
		PlayerShotgun,
		PlayerGrenade,
		PlayerRocket,
		PlayerSniper,
		PlayerMachineGun,
		PlayerSMG,
		PlayerDrone
	}
}
