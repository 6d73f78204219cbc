/*
 * Drone that probes three parallel lanes to the platform's right each frame, using forward sphere
 * casts against enemyLayerMask, and steers toward the lane with the most hits. Init must supply
 * the platform before Update runs. Each frame moves toward the target chosen on the previous
 * frame, because the new target is computed after the move.
 */
using UnityEngine;
using MELVANIA.Gun;
using MELVANIA.Managers;

namespace MELVANIA.Player
{
    public class PlayerDroneController : MonoBehaviour
    {
        GunController gunController;

        private const int BUFFER_SIZE = 20;
        /// <summary>
        /// All three casts share this buffer and only their hit counts are kept, each capped at
        /// BUFFER_SIZE.
        /// </summary>
        RaycastHit[] hitBuffer = new RaycastHit[BUFFER_SIZE];

        Vector3 pOrigin, pMin, pIdeal, pMax;
        Vector3 directionalSeparation;

        float separation;
        float separation2;

        Transform platform;

        int nMin, nIdeal, nMax;

        public LayerMask enemyLayerMask;

        private float speed;
        private float range;

        Vector3 targetPos;

        public void Init(Transform _platform, float _separation, float _speed, float _range)
        {
            platform = _platform;
            separation = _separation;
            separation2 = separation / 2;

            speed = _speed;
            range = _range;
        }


        void Update()
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, speed * Time.deltaTime * RunManager.instance.playerDroneMovementTimeScale);

            pOrigin = platform.position;

            directionalSeparation = platform.right * separation;

            // With separation 4 and platform.right along +x from the origin, the lanes sit at x 1,
            // 5 and 9.
            pMin = pOrigin + directionalSeparation / 4;
            pIdeal = pMin + directionalSeparation;
            pMax = pIdeal + directionalSeparation;

            // The radius is half the separation, so the spheres of neighbouring lanes just touch.
            nMin = Physics.SphereCastNonAlloc(pMin, separation2, platform.forward, hitBuffer, range, enemyLayerMask);
            nIdeal = Physics.SphereCastNonAlloc(pIdeal, separation2, platform.forward, hitBuffer, range, enemyLayerMask);
            nMax = Physics.SphereCastNonAlloc(pMax, separation2, platform.forward, hitBuffer, range, enemyLayerMask);

            targetPos = FindTargetPosition();

        }

        public void Shoot()
        {

        }

        Vector3 FindTargetPosition()
        {
            int maxusObscuratis = 0;

            // Ties between the outer lanes go to pMax, and ties with the middle lane go to pIdeal.
            // Counts 2, 1, 2 give pMax; counts 2, 2, 1 give pIdeal.
            if (nMin <= nMax)
            {
                maxusObscuratis = nMax;
            }
            else
            {
                maxusObscuratis = nMin;
            }

            if (maxusObscuratis <= nIdeal)
            {
                return pIdeal;
            }
            else if (maxusObscuratis == nMax)
            {
                return pMax;
            }
            else
            {
                return pMin;
            }
        }

        /// <summary>
        /// Blends the lanes by hit-count ratios in int arithmetic, so each ratio is 0 unless its
        /// numerator equals its denominator. For example, nMin 2 with nIdeal 0 puts a at pIdeal. A
        /// zero denominator throws, and the midpoint is taken instead.
        /// </summary>
        Vector3 FindTargetPosition2()
        {
            Vector3 a, b, c;

            try { a = pMin + (nMin / (nMin + nIdeal)) * (pIdeal - pMin); }
            catch (System.DivideByZeroException) { a = pMin + 0.5f * (pIdeal - pMin); }

            try { b = pIdeal + (nIdeal / (nIdeal + nMax)) * (pMax - pIdeal); }
            catch (System.DivideByZeroException) { b = pIdeal + 0.5f * (pMax - pIdeal); }

            try { c = a + ((nMin + nIdeal) / (nMin + 2 * nIdeal + nMax)) * (b - a); }
            catch (System.DivideByZeroException) { c = a + 0.5f * (b - a); }


            return c;
        }


    }
}
