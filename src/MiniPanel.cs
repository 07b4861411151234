using UnityEngine;
using UnityEngine.UI;

public class MiniPanel : MonoBehaviour {
  public Text ref_Title;
  public Text ref_message;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Hides rather than destroys, so the panel can be shown again.
    /// </summary>
    public void DisableMe()
    {
        this.gameObject.SetActive(false);
    }
}
