#pragma warning disable 108
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIController : MonoBehaviour {

    void Awake()
    {
		// Registers this controller, creating the GameController singleton if none exists yet.
		Singleton<GameController>.Instance.ref_UIController=this;


    }

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
