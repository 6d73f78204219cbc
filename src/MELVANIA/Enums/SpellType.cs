/*
 * Names spell kinds such as freezes, shields and strikes; None is default.
 */
namespace MELVANIA.Enums
{
    public enum SpellType
    {
        None,

        EMPFreeze,
        AirStrike,
        ProtectiveShield,
        ReflectiveShield,
        BulletTime,
		EMPBlast
	}
}
