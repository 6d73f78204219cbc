/*
 * Simple enemy that carries the movementPattern set by the spawners. Start fills health, and OnGUI
 * draws a red bar with a green health bar over it above the object. Each BulletHit removes exactly
 * one point and destroys the object at zero or below. CurvyEndListener destroys it outright.
 */
using UnityEngine;

namespace MELVANIA.External
{
    public class EnemyController : MonoBehaviour, IBulletHit
    {
        public float lifeTime;
        public float speedFactorX;
        public float speedFactorY;
        public MovementPattern movementPattern;

        //States
        protected float time;
        protected float speedX;
        protected float speedY;

        public float maxHealth;
        protected float currentHealth;

        //GUI
        protected int screenHeight;
        public Texture2D healthBarTex;

        // Start is called before the first frame update
        void Start()
        {
            currentHealth = maxHealth;
            screenHeight = Screen.height;
        }

        // Update is called once per frame
        void Update()
        {
            
        }

        private void OnGUI()
        {
            // Lifts the bar a tenth of the screen height, 108 pixels at 1080, and screenHeight - y
            // flips it into GUI coordinates.
            Vector3 _pos = Camera.main.WorldToScreenPoint(transform.position) +
                new Vector3(0f, screenHeight * 0.1f, 0f);

            GUI.color = Color.red;
            GUI.DrawTexture(new Rect(_pos.x - 50, screenHeight - _pos.y, 100, 5), healthBarTex);
            GUI.color = Color.green;
            // Green width is 100 times the health fraction, 75 pixels at 3 of 4 health; resetting
            // GUI.color to white keeps later GUI draws untinted.
            GUI.DrawTexture(new Rect(_pos.x - 50, screenHeight - _pos.y,
                100f * (currentHealth / maxHealth), 5f), healthBarTex);
            
            GUI.color = Color.white;
        }

        public void BulletHit()
        {
            currentHealth--;

            if(currentHealth <= 0)
            {
                Destroy(gameObject);
            }
        }

        public void CurvyEndListener()
        {
            Destroy(gameObject);
        }
    }
    
}
