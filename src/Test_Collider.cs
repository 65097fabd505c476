using UnityEngine;

/// <summary>
/// Attaching this component adds no behavior, since both Unity callbacks are empty.
/// </summary>
public class Test_Collider : MonoBehaviour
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
