using UnityEngine;

public class CameraEffects : MonoBehaviour 
{
	public static CameraEffects instance;
	
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		iTween.Init(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Shakes every frame while moveSpeed is above 2, giving a steady running sway.
		if(ThirdPersonControllerCS.instance.moveSpeed > 2) FootSteps();
	}
	
	public void FootSteps()
	{
		iTween.ShakeRotation(gameObject,new Vector3(1,0,1),.5f);
	}
}
