using UnityEngine;

/// <summary>
/// Start has an empty body, so this component does nothing at runtime.
/// </summary>
public class CameraScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
