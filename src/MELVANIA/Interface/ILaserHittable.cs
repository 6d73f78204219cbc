/*
 * Contract for objects that take a damage amount from a laser hit.
 */
namespace MELVANIA.Interface
{
    public interface ILaserHittable
    {
        void LaserHit( float damage );
    }
}
