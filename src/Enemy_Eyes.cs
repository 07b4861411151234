using UnityEngine;

public class Enemy_Eyes : MonoBehaviour {

	bool Left_Chk;
	bool Right_Chk;

	// Use this for initialization
	void Start () {
	
		//First state of the eye movement is turn to left.
		Left_Chk = true;
	}
	
	// Update on the fixed rate.
	void FixedUpdate () {
	
		//Enemy eyes movement rotation to the left and rotation to the right.
		if(Left_Chk)
		{
			this.transform.Rotate(0 , 100 * Time.deltaTime,  0);
			if(this.gameObject.transform.localRotation.y > 0.75f)
			{
				Left_Chk = false;
				Right_Chk = true;
			}
		}
		if(Right_Chk)
		{
			this.transform.Rotate(0 , -100 * Time.deltaTime,  0);
			if(this.gameObject.transform.localRotation.y < -0.75f)
			{
				Left_Chk = true;
				Right_Chk = false;
			}
		}
	}
}
