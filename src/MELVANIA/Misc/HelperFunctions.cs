using System.Collections.Generic;
using UnityEngine;

namespace MELVANIA
{
    /// <summary>
    /// Small shared helpers for random rolls, ground-plane positions and component checks.
    /// </summary>
    public static class HelperFunctions
    {
        /// <summary>
        /// Height at which drops and explosions are shown above the ground plane.
        /// </summary>
        private const float highHeight = 2f;

        /// <summary>
        /// True when a uniform roll in [0, 1) is below chance, so 0 never passes and 1 always does.
        /// </summary>
        public static bool ChanceChecker(float chance)
        {
            return Random.value < chance;
        }

        public static bool GetRandomBool()
        {
            return Random.Range(0, 2) == 0;
        }

        /// <summary>
        /// The list must not be empty.
        /// </summary>
        public static T GetRandomFromList<T>(List<T> list)
        {
            return list[Random.Range(0, list.Count)];
        }

        /// <summary>
        /// Same x and z on the ground plane (y 0).
        /// </summary>
        public static Vector3 Grounded(Vector3 position)
        {
            return new Vector3(position.x, 0f, position.z);
        }

        /// <summary>
        /// Same x and z at the height drops and explosions are shown at.
        /// </summary>
        public static Vector3 High(Vector3 position)
        {
            return new Vector3(position.x, highHeight, position.z);
        }

        /// <summary>
        /// Distance on the ground plane from position to the run's player ship.
        /// </summary>
        public static float FindDistanceFromPlayer(Vector3 position)
        {
            Vector3 playerPosition = Managers.RunManager.instance.playerController.transform.position;
            return Vector3.Distance(Grounded(position), Grounded(playerPosition));
        }

        /// <summary>
        /// True when the component's object carries a T (a class or an interface).
        /// </summary>
        public static bool HasComponent<T>(this Component component)
        {
            return component.GetComponent<T>() != null;
        }
    }
}
