using UnityEngine;

/// <summary>
/// Shows "v" followed by versionNumber in the GUIText, or nothing when enable is false.
/// </summary>
public class  displayVersionNumber: MonoBehaviour {

	public string versionNumber;
	public bool enable;

	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnGUI ()
	{
		if (enable)
						guiText.text = "v" + versionNumber;
				else
						guiText.text = string.Empty;

	}

} // class
