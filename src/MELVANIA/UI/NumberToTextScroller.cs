using UnityEngine;
using UnityEngine.UI;

namespace MELVANIA.UI
{
    /// <summary>
    /// Counts the Text on this object up from 0 to a target number over a given time.
    /// </summary>
    public class NumberToTextScroller : MonoBehaviour
    {
        private Text text;
        private int target;
        private float duration;
        private float timer;
        private bool isScrolling;

        /// <summary>
        /// Starts from 0 and always ends exactly on target.
        /// </summary>
        public void Init(int _target, float _duration)
        {
            text = GetComponent<Text>();
            target = _target;
            duration = _duration;
            timer = 0f;
            isScrolling = true;
            text.text = "0";
        }

        void Update()
        {
            if (!isScrolling)
            {
                return;
            }

            timer += Time.deltaTime;
            if (timer >= duration)
            {
                Finish();
            }
            else
            {
                text.text = ((int)(target * (timer / duration))).ToString();
            }
        }

        private void Finish()
        {
            isScrolling = false;
            text.text = target.ToString();
        }
    }
}
