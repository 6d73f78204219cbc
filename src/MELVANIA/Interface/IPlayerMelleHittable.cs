/*
 * Contract for objects that receive a damage amount through PlayerMelleHit calls.
 */
namespace MELVANIA.Interface
{
    public interface IPlayerMelleHittable
    {
        void PlayerMelleHit( float damage );
    }
}
