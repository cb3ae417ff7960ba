using UnityEngine;

public class AddForce : MonoBehaviour
{

    public ForceMode forceMode;
    public Vector3 force;

    // Use this for initialization

    void Start()
    {
        // The force is applied once at Start, as a single push in forceMode.
        rigidbody.AddForce(force, forceMode);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
