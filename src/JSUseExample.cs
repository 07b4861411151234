/*
 * Draws a Connect button that sends ConnectToPlaySertivce to this game object's components, and
 * logs player connect and disconnect events when called.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public partial class JSUseExample : MonoBehaviour
{
	public JSUseExample()
{
}


public virtual void  OnGUI (){
	if(GUI.Button(new Rect(10,70,200,70),"Connect"))
	{
		gameObject.SendMessage("ConnectToPlaySertivce");
	}
}





public virtual void  PlayerConnectd (){
	Debug.Log("Player Connected Event received");
}





public virtual void  PlayerDisconected (){
	Debug.Log("Player Disconected Event received");
}
}
