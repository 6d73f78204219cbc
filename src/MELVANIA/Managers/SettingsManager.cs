    /*
     * Declares SetVolume and ToggleMute, whose bodies contain no statements, so calling them
     * changes nothing.
     */
    using UnityEngine;

    namespace MELVANIA.Managers
    {
		public class SettingsManager: MonoBehaviour
		{
			#region Initializations
			#endregion
			#region Runs
			#endregion

			public void SetVolume()
			{
			}

			public void ToggleMute()
			{

			}
		}
    }
