/*
 * Contract for objects that take a damage amount from an enemy rocket.
 */
namespace MELVANIA.Interface
{
    public interface IEnemyRocketHittable
    {
        void EnemyRocketHit( float damage );
    }
}
