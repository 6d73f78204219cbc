/*
 * Contract for objects that take a damage amount from a rocket hit.
 */
namespace MELVANIA.Interface
{
    public interface IRocketHittable
    {
        void RocketHit( float damage );
    }
}
