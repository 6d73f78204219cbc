/*
 * Health bar that follows the player. Init caches the bar's full width. UpdateGUI, which the
 * player controller calls each frame, places the canvas 8 units above this object and scales the
 * bar's width by the percentage.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MELVANIA.Player
{
    public class PlayerGUI : MonoBehaviour
    {
        public Text healthText;
        public float healthPercentage;
        public float offsetX, offsetY;
        private int screenHeight, screenWidth;
        private Vector3 screenPos;
        public GUISkin skin;
        private bool isShowing;

        public Transform healtbarCanvas;
        public RectTransform healthbarFront;
        private float initialWidth;

        public void Init()
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;

            initialWidth = healthbarFront.sizeDelta.x;
        }

        public void UpdateGUI(float _healthPercentage)
        {
            healthPercentage = _healthPercentage;

            healtbarCanvas.position = transform.position + new Vector3(0, 8, 0);

            // For example, a full width of 200 at 25 percent gives 50. The height is fixed at 12.
            healthbarFront.sizeDelta = new Vector2(initialWidth * healthPercentage / 100, 12);
        }

        public void ShopShowing()
        {
        }
    }
}
