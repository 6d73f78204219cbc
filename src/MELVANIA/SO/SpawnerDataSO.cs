/*
 * Asset holding an unlabelled list of float parameters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MELVANIA.SO
{
    public class SpawnerDataSO : ScriptableObject
    {
        public List<float> parameters;
    }
}
