/*
 * Stats for one gun, creatable from the asset menu. The swapper finds the entry for a gun by
 * matching mainGunType or sideGunType.
 */
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.SO
{
    [CreateAssetMenu]
    [System.Serializable]
    public class GunDataSO : ScriptableObject
    {
        public string gunName;

        public float damage;
        public float range;
        public float rate;
        public float accuracy;
        public float muzzleVelocity;
        public MainGunType mainGunType;
        public SideGunType sideGunType;
    }
}
