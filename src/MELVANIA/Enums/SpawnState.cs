/*
 * Names spawn states for island, ocean and boss; None is the default.
 */
namespace MELVANIA.Enums
{
    public enum SpawnState
    {
        None,

        Island,
        Ocean,
        Boss
    }
}
