/*
 * Names pickup kinds: coins, health and three part types; None is default.
 */
namespace MELVANIA.Enums
{
    public enum PickupType
    {
        None,

        Coin,
        Health,
        MainGunPart,
        SideGunPart,
        SpellPart
    }
}
