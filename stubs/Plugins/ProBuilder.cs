// Stands in for ProBuilder's pb_Object mesh component: there is no mesh to rebuild here.
using UnityEngine;

public class pb_Object : MonoBehaviour
{
	public void Verify() {}
}
