/*
 * Contract for objects that take a damage amount from a flame hit.
 */
namespace MELVANIA.Interface
{
    public interface IFlameHittable
    {
        void FlameHit( float damage );
    }
}
