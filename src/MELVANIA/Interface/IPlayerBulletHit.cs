/*
 * Contract for objects that take the damage amount of a player bullet.
 */
namespace MELVANIA.Interface
{
	public interface IPlayerBulletHit
	{
		void PlayerBulletHit( float damage );
	}
}
