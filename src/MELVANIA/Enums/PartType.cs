/*
 * Names part slots; with no None member, the default value is MainGun.
 */
namespace MELVANIA.Enums
{
    public enum PartType
    {
        MainGun,
        SideGun,
        Spell
    }
}
