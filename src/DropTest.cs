using UnityEngine;

/// <summary>
/// Pressing X calls DropsSpreader.GetAngles with count.
/// </summary>
public class DropTest : MonoBehaviour
{
    public int count;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.X))
        {
            Drop();
        }
    }

    public void Drop()
    {
        MELVANIA.Misc.DropsSpreader.GetAngles(count);
    }
}
