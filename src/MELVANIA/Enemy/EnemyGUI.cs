/*
 * Draws a floating health bar above an enemy model using immediate-mode GUI. The owning enemy
 * pushes its health percentage and model transform through UpdateGUI every frame. OnGUI draws only
 * during an unpaused run and only once health differs from 100. Init caches the screen height and
 * half the bar width.
 */
using UnityEngine;
using MELVANIA.Managers;

namespace MELVANIA.Enemy
{
    public class EnemyGUI : MonoBehaviour
    {
        public Texture2D enemyHealthbarBack;
        public Texture2D enemyHealthbarFront;

        protected int screenHeight;

        private float healthPercentage = 100f;
        private Transform enemyModelTransform;
        public int width;
        protected int width2;
        public int height;
        public float positionOffset;

        public virtual void Init()
        {
            screenHeight = Screen.height;
            width2 = width / 2;
        }

        public void UpdateGUI(float _healthPercentage, Transform _enemyModelTransform)
        {
            healthPercentage = _healthPercentage;
            enemyModelTransform = _enemyModelTransform;
        }

        void OnGUI()
        {
            if(RunManager.instance.inRun && !RunManager.instance.paused)
            {
                // Exact comparison, so a full-health enemy shows no bar and any damage makes it
                // appear.
                if (healthPercentage != 100f)
                {
                    // Screen points count y up from the bottom while GUI rects count down from the
                    // top, hence screenHeight - y; positionOffset 0.05 on a 1080-pixel screen
                    // lifts the bar 54 pixels.
                    Vector3 _pos = Camera.main.WorldToScreenPoint(enemyModelTransform.position) +
                        new Vector3(0f, screenHeight * positionOffset, 0f);

                    GUI.DrawTexture(new Rect(_pos.x - width2, screenHeight - _pos.y, width, height), enemyHealthbarBack);
                    // Front width scales with health: 40 percent on a 100-pixel bar draws 40
                    // pixels over the full-width back.
                    GUI.DrawTexture(new Rect(_pos.x - width2, screenHeight - _pos.y,
                        width * (healthPercentage / 100f), height), enemyHealthbarFront);
                }
            }
        }
    }
}
