// Stands in for the camera image effects src uses (Amplify Color, Unity 4 GlobalFog, SSAOEffect, BlurEffect): settings holders, no pixels.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour {}

public class GlobalFog : MonoBehaviour
{
	public float startDistance;
	public float globalDensity;
	public float heightScale;
	public float height;
	public Color globalFogColor;
}

public class SSAOEffect : MonoBehaviour {}

public class BlurEffect : MonoBehaviour {}
