/*
 * Contract for objects that take the damage amount of an enemy bullet.
 */
namespace MELVANIA.Interface
{
	public interface IEnemyBulletHit
	{
		void EnemyBulletHit( float damage );
	}
}
