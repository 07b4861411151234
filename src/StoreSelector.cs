using UnityEngine;

/// <summary>
/// Has no logic; Unity still calls the empty Update every frame.
/// </summary>
public class StoreSelector : MonoBehaviour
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
