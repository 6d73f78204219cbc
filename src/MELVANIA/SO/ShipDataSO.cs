/*
 * One ship's stats and starting loadout. PlayerController scales health, speed, rescueSpeed, luck
 * and melleDamage as percentages of a base ship's values. It uses fireRate as is and applies
 * texture to the ship model.
 */
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.SO
{
    [CreateAssetMenu]
    [System.Serializable]
    public class ShipDataSO : ScriptableObject
    {
        public string shipName;
        public int shipIndex;

        public float health;
        public float speed;
        public float fireRate;
        public float rescueSpeed;
        public float luck;
        public float melleDamage;

        public MainGunType initialMainGun;
        public SideGunType initialSideGun;
        public SpellType initialSpell1;
        public SpellType initialSpell2;

        public Texture2D texture;
    }
}
