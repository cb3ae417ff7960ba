/*
 * Disables the current enemy and enables the next; at the last index it re-enables that same one.
 */
using UnityEngine;

public class AIManager : MonoBehaviour
{
	int _stateAI = 0;

	public GameObject[] Enemies;

	public void UpdateStateAI()
	{
		Enemies[_stateAI].SetActive(false);

		if(_stateAI < Enemies.Length - 1)
		{
			_stateAI++;
		}

		Enemies[_stateAI].SetActive(true);
	}
}
