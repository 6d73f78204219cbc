/*
 * Contract for pickups, with callbacks for setup, being picked up, and expiry.
 */
namespace MELVANIA.Interface
{
    public interface IPickable
    {
        void Init();
        void PickedUp();
        void Expired();
    }
}
