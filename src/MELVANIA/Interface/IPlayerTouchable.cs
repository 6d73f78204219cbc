/*
 * Contract with callbacks for when a player touch starts and when it ends.
 */
namespace MELVANIA.Interface
{
    public interface IPlayerTouchable
    {
        void PlayerTouchIn();
        void PlayerTouchOut();
    }
}
