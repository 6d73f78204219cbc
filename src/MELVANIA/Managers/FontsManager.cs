/*
 * Keeps one font holder alive across scene loads: the first instance survives, and later copies
 * destroy their own GameObject.
 */
using UnityEngine;

namespace MELVANIA.Managers
{
	public class FontsManager : MonoBehaviour
	{
		public static FontsManager instance;

		public Font hindiFont;
		public Font englishFont;

		public float scaleHindiFont;

		private void Awake()
		{
			if (instance == null)
			{
				DontDestroyOnLoad(gameObject);
				instance = this;
			}

			else if (instance != this)
			{
				Destroy(gameObject);
			}
		}

		void Start()
		{

		}

		void Update()
		{

		}
	}
}
