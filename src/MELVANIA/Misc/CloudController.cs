/*
 * Decorative cloud. Init picks a random sprite and one of four flip combinations. Update moves it
 * along +Z, scaled by movementSpeed, frame time and the run's cloud time scale. It is deactivated
 * rather than destroyed once it passes z = -8.
 */
using UnityEngine;

namespace MELVANIA.Misc
{
    public class CloudController : MonoBehaviour
    {
        public float movementSpeed;

        public Sprite[] sprites;
        public SpriteRenderer spriteRenderer;

        public void Init()
        {
            int _random = Random.Range(0, sprites.Length);
            spriteRenderer.sprite = sprites[_random];

            // Two coin flips choose among the four outcomes: both axes flipped, only Y, only X, or
            // neither.
            if(HelperFunctions.GetRandomBool())
            {
                if (HelperFunctions.GetRandomBool())
                {
                    spriteRenderer.flipX = true;
                    spriteRenderer.flipY = true;
                }
                else
                {
                    spriteRenderer.flipX = false;
                    spriteRenderer.flipY = true;
                }
            }
            else
            {
                if (HelperFunctions.GetRandomBool())
                {
                    spriteRenderer.flipX = true;
                    spriteRenderer.flipY = false;
                }
                else
                {
                    spriteRenderer.flipX = false;
                    spriteRenderer.flipY = false;
                }
            }
        }

        void Update()
        {
            transform.position += Vector3.forward * movementSpeed * Time.deltaTime * Managers.RunManager.instance.cloudMovementTimeScale;

            // Motion is along +Z, so this check only triggers with a negative movementSpeed or
            // time scale.
            if(transform.position.z < -8f)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
