using UnityEngine;

/// <summary>
/// Spawns test enemies at feedBackRaycast's position from the arrow axes: left gives cacLumiere,
/// right cacOmbre, down distOmbre, up distLumiere. The canInvoke latch allows one spawn per press.
/// </summary>
public class instantiateEnemy : MonoBehaviour {

	public GameObject feedBackRaycast;
	public GameObject cacOmbre;
	public GameObject cacLumiere;
	public GameObject distOmbre;
	public GameObject distLumiere;
	public bool canInvoke = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// The latch re-arms only when both arrow axes read exactly zero, so holding a direction
		// spawns just once.
		if(Input.GetAxis( "HorizontalArrow") == 0 && Input.GetAxis( "VerticalArrow") == 0 ){
			canInvoke = true;
		}

		// When several directions are held at once, the checks below run in order, so horizontal
		// wins over vertical.
		if( canInvoke ){
		//gauche
		if(  Input.GetAxis( "HorizontalArrow") < 0  )
		{
			GameObject temp = Instantiate( cacLumiere, feedBackRaycast.transform.position, Quaternion.identity) as GameObject;
			// The clone gets the prefab's name, so it has no "(Clone)" suffix.
			temp.name = cacLumiere.name;
			canInvoke = false;
		}
		else if(  Input.GetAxis( "HorizontalArrow") > 0  )
		{
				GameObject temp2 = Instantiate( cacOmbre, feedBackRaycast.transform.position, Quaternion.identity) as GameObject;
				temp2.name = cacOmbre.name;
				canInvoke = false;
		}
		else if(  Input.GetAxis( "VerticalArrow") < 0  )
		{
				GameObject temp3 = Instantiate( distOmbre, feedBackRaycast.transform.position, Quaternion.identity) as GameObject;
				temp3.name = distOmbre.name;
				canInvoke = false;
		}
		else if(  Input.GetAxis( "VerticalArrow") > 0  )
		{
			GameObject temp4 = Instantiate( distLumiere, feedBackRaycast.transform.position, Quaternion.identity) as GameObject;
			temp4.name = distLumiere.name;
			canInvoke = false;
		}
		}
	}
}
