/*
 * Contract for objects that take a damage amount from an enemy laser.
 */
namespace MELVANIA.Interface
{
    public interface IEnemyLaserHittable
    {
        void EnemyLaserHit( float damage );
    }
}
