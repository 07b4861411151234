using UnityEngine;

public class InAppInfo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Hides the panel without destroying it, so it can be shown again.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
