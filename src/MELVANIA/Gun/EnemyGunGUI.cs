/*
 * Draws an enemy's health bar in screen space above its transform while a run is active and not
 * paused. EnemyGunController calls Init once and then UpdateGUI each active frame with a value
 * from 0 to 100.
 */
using UnityEngine;
using MELVANIA.Enums;
using UnityEngine.SceneManagement;
using MELVANIA.Managers;

namespace MELVANIA.Gun
{
    public class EnemyGunGUI : MonoBehaviour
    {
        public Texture2D enemyHealthbarBack;
        public Texture2D enemyHealthbarFront;
        protected int screenHeight;
        private float healthPercentage;
        public int width;
        private int width2;
        public int height;
        public float positionOffset;

        public void Init()
        {
            // Cached once, so later changes to the screen size are not picked up.
            screenHeight = Screen.height;
            width2 = width / 2;
        }

        public void UpdateGUI(float _healthPercentage)
        {
            healthPercentage = _healthPercentage;
        }

        private void OnGUI()
        {
            if (RunManager.instance.inRun && !RunManager.instance.paused)
            {
                // positionOffset is a fraction of screen height: 0.05 on a 1080-pixel screen lifts
                // the bar 54 pixels.
                Vector3 worldHealthBarPosition = Camera.main.WorldToScreenPoint(transform.position) + new Vector3(0, screenHeight * positionOffset, 0);

                // GUI rects measure y from the top and screen points from the bottom, hence
                // screenHeight minus y; width2 centers the bar horizontally.
                GUI.DrawTexture(new Rect(worldHealthBarPosition.x - width2, screenHeight - worldHealthBarPosition.y, width, height), enemyHealthbarBack);
                // The front bar grows from the left edge: 40 percent of width 100 draws 40 pixels.
                GUI.DrawTexture(new Rect(worldHealthBarPosition.x - width2, screenHeight - worldHealthBarPosition.y, width * (healthPercentage / 100), height), enemyHealthbarFront);

            }
        }

    }
}
