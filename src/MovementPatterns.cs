/*
 * Asset that holds movement patterns by index, created through the editor's Create menu;
 * EnemySpawnController indexes into it.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu()]
public class MovementPatterns : ScriptableObject
{
    public List<MovementPattern> movementPatterns;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
