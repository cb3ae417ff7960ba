// Stands in for PopcornFX's PKFxFX effect component: remembers whether its effect runs, draws nothing.
using UnityEngine;

public class PKFxFX : MonoBehaviour
{
	bool running;

	public void StartEffect() { running = true; }
	public void StopEffect() { running = false; }
	public bool Alive() { return running; }
}
