using UnityEngine;

public class LoadSceneOnInput : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	     
	}
	
	// Update is called once per frame
	void Update ()
	{
		// While Start is held, loads the first scene in the build.
		if(Input.GetButton("Start"))
			Application.LoadLevel(0);
	}
}
