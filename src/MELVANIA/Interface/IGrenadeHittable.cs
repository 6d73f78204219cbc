/*
 * Contract for objects that take a damage amount from a grenade hit.
 */
namespace MELVANIA.Interface
{
    public interface IGrenadeHittable
    {
        void GrenadeHit( float damage );
    }
}
