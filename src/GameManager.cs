using UnityEngine;

/// <summary>
/// Holds settings only; volume and isYInverse are read elsewhere.
/// </summary>
public class GameManager : MonoBehaviour
{
	public float volume ;
	public bool isYInverse;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
