/*
 * While the left mouse button is held during an unpaused run, moves the ship toward the cursor's
 * point on the y = 0 plane. It also banks the model by its sideways movement since the last frame.
 * Otherwise the model eases back to the rotation captured in Start.
 */
using UnityEngine;
using MELVANIA.Managers;

namespace MELVANIA.Player
{
    public class PlayerMovement : MonoBehaviour
    {
        public PlayerController playerController;
        public float speed;
        public Transform player, playerModel;
        public Camera mainCamera;
        private Vector3 pos, mousePos;

        private float deltaX, deltaZ;
        private float oldShipX, oldShipZ;
        public float bankSpeed, rotSpeed;

        private Quaternion targetRot, idleRot;

        private int screenWidth, screenHeight;
        public float playrPositionOffset;

        public void Init(float _speed)
        {
            speed = _speed;
        }

        public void Move()
        {

        }

        void Start()
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;


            idleRot = playerModel.transform.rotation;
        }

        void Update()
        {
            if (Input.GetMouseButton(0) && RunManager.instance.inRun && !RunManager.instance.paused)
            {
                mousePos = Input.mousePosition;

                // Keeps the target inside the middle 80 percent of the screen, then lifts y by a
                // fraction of screen height. With height 1080, y 50 and offset 0.1, y becomes 108
                // + 108 = 216.
                mousePos.x = Mathf.Clamp(mousePos.x, screenWidth * 0.1f, screenWidth * 0.9f);
                mousePos.y = Mathf.Clamp(mousePos.y, screenHeight * 0.1f, screenHeight * 0.9f) + (playrPositionOffset * screenHeight);
                // This is the depth in front of the camera that ScreenToWorldPoint uses.
                mousePos.z = 10;

                pos = Camera.main.ScreenToWorldPoint(mousePos);

                // The step is speed times the time scale per frame, with no deltaTime applied.
                player.transform.position = Vector3.MoveTowards(player.transform.position, new Vector3(pos.x, 0, pos.z), speed * RunManager.instance.playerMovementTimeScale);

                //ADDING THE BANK MOVEMENT
                deltaX = player.transform.position.x - oldShipX;
                deltaZ = player.transform.position.z - oldShipZ;
                // The sideways change is clamped to ±1 before scaling, so any frame that moves
                // more than one unit banks fully.
                targetRot = idleRot * Quaternion.Euler(0f, Mathf.Clamp(deltaX, -1f, 1f) * bankSpeed, Mathf.Clamp(deltaX, -1f, 1f) * rotSpeed);
                playerModel.transform.rotation = Quaternion.Slerp(playerModel.transform.rotation, targetRot, speed * RunManager.instance.playerMovementTimeScale);

            }
            else
            {
                playerModel.transform.rotation = Quaternion.Slerp(playerModel.transform.rotation, idleRot, speed * 1.5f * RunManager.instance.playerMovementTimeScale);
            }

            // These are recorded every frame, so next frame's delta covers a single frame.
            oldShipX = player.transform.position.x;
            oldShipZ = player.transform.position.z;



        }


    }
}
