/*
 * One spell's cooldown plus three named float parameters. A spell controller reads these in its
 * own Init; AirStrike, for example, takes parameter1.
 */
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.SO
{
    [CreateAssetMenu]
    [System.Serializable]
    public class SpellDataSO : ScriptableObject
    {
        public float cooldown;

        public string param1Name;
        public float parameter1;

        public string param2Name;
        public float parameter2;

        public string param3Name;
        public float parameter3;

        public SpellType spellType;
    }
}
