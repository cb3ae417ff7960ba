using UnityEngine;

/// <summary>
/// Marks a cover spot as taken while the player is inside its trigger, by switching between the
/// "Cover" and "CoverBusy" tags.
/// </summary>
public class Cover : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
    
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Both tags must be defined in the project's tag list, or assigning them fails.
            gameObject.tag = "CoverBusy"; 
        }
    }
    
    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            gameObject.tag = "Cover";
        }
    }
}
