/*
 * Holds a MasterSO reference and exposes Init, CheckForPatch, DownloadAndSavePatch, LoadLocalCopy
 * and Patch. None of these bodies contains a statement, so calling any of them has no effect.
 */
using UnityEngine;

namespace MELVANIA.Managers
{
    public class Patching : MonoBehaviour
    {
		#region Variables
		public SO.MasterSO masterSO;
		#endregion
        #region Initializations
        public void Init()
        {
        }

        public void CheckForPatch()
        {

        }

        public void DownloadAndSavePatch()
        {

        }

        public void LoadLocalCopy()
        {

        }

        public void Patch()
        {

        }
        #endregion
    }
}
