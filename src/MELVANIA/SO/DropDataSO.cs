/*
 * Asset grouping drop chances and amounts for health, coins and parts, plus a separate chance list
 * for individual parts.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MELVANIA.SO
{
    [CreateAssetMenu()]
    public class DropDataSO : ScriptableObject
    {
        public float healthDropChance;
        public int healthAmount;

        public float coinDropChance;
        public int coinAmount;

        public float partDropChance;
        public List<float> individualPartsChance;

    }
}
