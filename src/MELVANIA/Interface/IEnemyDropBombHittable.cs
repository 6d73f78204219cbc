/*
 * Contract for objects that take damage from a bomb an enemy drops.
 */
namespace MELVANIA.Interface
{
    public interface IEnemyDropBombHittable
    {
        void EnemyDropBombHit( float damage );
    }
}
