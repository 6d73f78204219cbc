/*
 * Classifies enemies by domain or as boss; None is the zero default.
 */
namespace MELVANIA.Enums
{
    public enum EnemyType
    {
        None,

        Island,
        Land,
        Ocean,
        Air,
        Boss
    }
}
