using UnityEngine;
using UnityEngine.UI;

public class CongratsPanel : MonoBehaviour {

    #region Public Refs

    public Text ref_Title;
    public Text ref_message;

    #endregion 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
