/*
 * Init stores a wave's enemy count and spline, logs the count and calls SpawnEnemies, whose body
 * is empty. TryAttachingToSpline is a coroutine that waits until the spline reports IsInitialized.
 * It then points currentController at that spline from position 0 and calls Prepare.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using MELVANIA.Enums;

namespace MELVANIA.Enemy
{
    public class EnemyWave : MonoBehaviour
    {
        public GameObject enemyPrefab;
        private int count;
        public FormationType formationType;
        private CurvySpline spline;

        private int currentCount;
        private int currentLeaderCount;
        private SplineController currentController;
        public float delay;

        public GameObject formationLeader;

        public void Init(int _count, CurvySpline _spline)
        {
            count = _count;
            spline = _spline;
            Debug.Log(count);
            SpawnEnemies();
        }

        IEnumerator TryAttachingToSpline()
        {
            // Yielding null resumes next frame, so the check runs once per frame for as long as
            // the spline stays uninitialized.
            while (!spline.IsInitialized)
            {
                yield return null;
            }

            currentController.InitialPosition = 0f;
            currentController.Speed *= 1f;
            currentController.Spline = spline;
            currentController.Prepare();
        }

        private void SpawnEnemies()
        {
        }
    }
}
