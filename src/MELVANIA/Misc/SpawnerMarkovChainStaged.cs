/*
 * Keeps a two-state Ocean/Island spawn state that each CheckSwitch call may flip, using the chance
 * stored for the current state.
 */
using System;
using MELVANIA.Enums;

namespace MELVANIA.Misc{
    [Serializable]
    public class SpawnerMarkovChainStaged{
        public float returnOceanChance;
        public float returnIslandChance;
        /// <summary>
        /// Starts in Ocean, so the first call tests returnOceanChance.
        /// </summary>
        public SpawnState spawnState = SpawnState.Ocean;

        public SpawnerMarkovChainStaged()
        {         
        }

        /// <summary>
        /// Flips the state and returns true when ChanceChecker gives false for the current state's
        /// chance; any other state value is never changed.
        /// </summary>
        public bool CheckSwitch()
        {
            switch(spawnState)
            {
                case SpawnState.Island:
                    if(!HelperFunctions.ChanceChecker(returnIslandChance))
                    {
                        spawnState = SpawnState.Ocean;
                        return true;
                    }
                    break;
                case SpawnState.Ocean:
                    if(!HelperFunctions.ChanceChecker(returnOceanChance))
                    {
                        spawnState = SpawnState.Island;
                        return true;
                    }
                    break;
            }
            return false;
        }
    }
}
