using UnityEngine;

/// <summary>
/// Attaching this component adds no behavior, since both Unity callbacks are empty.
/// </summary>
public class UI_Grid_Renderer : MonoBehaviour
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
