/*
 * Runs an enemy laser gun that alternates between firing bursts and waiting. Update advances a
 * cooldown scaled by the run's enemy gun time scale and calls Shoot when it elapses. In firing
 * mode, each frame also casts a capsule along the muzzle's forward axis, cuts the drawn beam at
 * the first blocker and remembers that object for Shoot to damage.
 */
using UnityEngine;
using SO = MELVANIA.SO;
using Interface = MELVANIA.Interface;
using Misc = MELVANIA.Misc;
using Managers = MELVANIA.Managers;
using System;
using DarkTonic.MasterAudio;

namespace MELVANIA.Gun
{
    public class EnemyLaserController : EnemyGunController
    {
        [Header("Laser Controller")]
        public int beamWidth;
        public int beamHeight;
        /// <summary>
        /// Set by Init to (0, beamHeight, 0), so the capsule's end centers sit beamHeight below and
        /// above the muzzle; before Init it is zero and the cast acts as a sphere.
        /// </summary>
        private Vector3 capsuleOffset;
        public LineRenderer lineRenderer;

        private RaycastHit hit;

        private float reducedRange;

        public LayerMask laserBlockLayerMask;
        private GameObject goLaserAffected;

        public override void Init(SO.GunDataSO gunData, SO.GunDataSO gunDataBase, float playerFireRate)
        {
            base.Init(gunData, gunDataBase, playerFireRate);

            capsuleOffset = new Vector3(0, beamHeight, 0);
        }

        void Update()
        {
            if (isActive && !isDead)
            {
                if (!Managers.RunManager.instance.paused)
                {
                    cooldownTimer += Time.deltaTime * Managers.RunManager.instance.enemyGunTimeScale;

                    if (cooldownTimer >= cooldown)
                    {
                        Shoot();

                        cooldownTimer = 0f;
                    }

                    if (enemyGunGUI != null)
                    {
                        enemyGunGUI.UpdateGUI((currentHealth / health) * 100f);
                    }

                    if (isActive)
                    {
                        if (inTrueMode)
                        {
                            lineRenderer.enabled = true;
                            lineRenderer.SetPosition(0, bulletOrigin.position);
                            // Radius is beamWidth / 2f, so a width of 3 gives 1.5; only colliders
                            // in laserBlockLayerMask within range stop the beam.
                            if (Physics.CapsuleCast(bulletOrigin.position - capsuleOffset, bulletOrigin.position + capsuleOffset, beamWidth / 2f, bulletOrigin.forward, out hit, range, laserBlockLayerMask))
                            {
                                // Length uses the z gap alone: a hit at z 12 from a muzzle at z 2
                                // gives 10, and the line ends 10 units along forward.
                                reducedRange = Math.Abs(hit.point.z - bulletOrigin.position.z);
                                goLaserAffected = hit.transform.gameObject;
                            }
                            else
                            {
                                reducedRange = range;
                                goLaserAffected = null;
                            }

                            lineRenderer.SetPosition(1, bulletOrigin.position + (bulletOrigin.forward * reducedRange));
                        }
                        else
                        {
                            lineRenderer.enabled = false;
                        }
                    }
                }
            }
        }

        #region Functions
        protected override void Shoot()
        {
            if (inTrueMode)
            {
                // goLaserAffected comes from the cast in Update, which runs after Shoot in the
                // same frame, so this damages whatever blocked the beam on the previous frame;
                // null means nothing did.
                if(goLaserAffected != null && goLaserAffected.GetComponent<Interface.IEnemyLaserHittable>() != null)
                {
                    goLaserAffected.GetComponent<Interface.IEnemyLaserHittable>().EnemyLaserHit(damage);
                }
                trueBulletsCount++;
                // With bulletsInOneBurst 3 and bulletsInWaitTime 2, cooldown ticks go fire, fire,
                // fire, wait, wait, then firing resumes.
                if (trueBulletsCount >= bulletsInOneBurst)
                {
                    inTrueMode = false;
                    falseBulletsCount = 0;
                }
                MasterAudio.PlaySound(bulletFireSound);
            }
            else
            {
                falseBulletsCount++;
                if (falseBulletsCount >= bulletsInWaitTime)
                {
                    inTrueMode = true;
                    trueBulletsCount = 0;
                }
            }
        }
        #endregion
    }
}
