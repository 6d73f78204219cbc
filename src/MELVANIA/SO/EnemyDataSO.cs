/*
 * ScriptableObject type with no fields or behaviour of its own.
 */
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.SO
{
    public class EnemyDataSO : ScriptableObject
    {
        
    }
}
