using UnityEngine;

/// <summary>
/// Scrolls the material's texture vertically while a run is active and not paused.
/// </summary>
public class OceanScroller : MonoBehaviour
{
    public float speed;
    Renderer myRenderer;

    // Start is called before the first frame update
    void Start()
    {
        myRenderer = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (MELVANIA.Managers.RunManager.instance.inRun && !MELVANIA.Managers.RunManager.instance.paused)
        {
            // Renderer.material gives this object its own material instance, so other users of the
            // material don't scroll.
            myRenderer.material.mainTextureOffset = new Vector2(0, myRenderer.material.mainTextureOffset.y + speed * Time.deltaTime);
        }
    }
}
