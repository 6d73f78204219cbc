using UnityEngine;

/// <summary>
/// Empty placeholder behaviour.
/// </summary>
public class AchivementsTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
