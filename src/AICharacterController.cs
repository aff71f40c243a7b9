using UnityEngine;

/// <summary>
/// Holds no state and runs no per-frame logic; both hooks are empty.
/// </summary>
public class AICharacterController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
