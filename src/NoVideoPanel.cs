using UnityEngine;

public class NoVideoPanel : MonoBehaviour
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
    /// Hides the panel without destroying it, so it can be reopened later.
    /// </summary>
    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
    }
    
}
