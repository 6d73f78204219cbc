/*
 * ScriptableObject asset holding only a list of integer costs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MELVANIA.SO
{
    public class DockyardDataSO : ScriptableObject
    {
        public List<int> costs;
    }
}
