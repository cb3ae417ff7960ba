/*
 * Switches between area ambient music and a randomly chosen fight track. Other code reports combat
 * through SetStatusFight. Update then starts fight music and stops the ambient track for the area
 * named in whereIam, except on the bridge. CheckStateMusic clears the fight flag and waits
 * timeUntilMusicOff seconds. If a new report arrived, it waits again; otherwise it stops the fight
 * music and restarts the ambient track.
 */
using UnityEngine;
using System.Collections;

public class FightMusicPlayer : MonoBehaviour 
{

	public static FightMusicPlayer instance;

	public InteractiveMusic[] musics;
	
	int _currentMusic;
	
	public bool _inFight;
	public bool _isPlayingMusic;
	
	public float timeUntilMusicOff = 5;
	
	public string whereIam;

	// Use this for initialization
	void Awake () 
	{
		instance = this;

		whereIam = "ftue";
	}
	
	
	void PlayFightMusic () 
	{
	
		_isPlayingMusic = true;
		_currentMusic = Random.Range(0, musics.Length);

		musics[_currentMusic].PlayMusic();

		StartCoroutine("CheckStateMusic");
	}

	void StopFightMusic ()
	{
		_inFight = false;
		musics[_currentMusic].StopMusic();
	}


	public void SetStatusFight (bool value)
	{
		_inFight = value;
	}

	void Update ()
	{
		if(_inFight == true && _isPlayingMusic == false && whereIam != "bridge")
		{
			PlayFightMusic ();

			if (whereIam=="ftue")
			{
				MusicAmbientFTUE02.instance.StopMusicFtue02();
			}
			else if(whereIam=="cave")
			{
				MusicAmbientCave.instance.StopMusicCave();
			}
			else if(whereIam=="LD3")
			{
				MusicAmbientLD3.instance.StopMusicLD3();
			}
		}
	}

	IEnumerator CheckStateMusic ()
	{

		_inFight = false;
		
		yield return new WaitForSeconds( timeUntilMusicOff );
		
		// Combat must be reported at least once per window, 5 s by default, to keep the fight
		// music going.
		if(_inFight == true)
		{
			StartCoroutine("CheckStateMusic");
		}
		else
		{
			StopFightMusic ();
			StartAmbiantMusic();
			_isPlayingMusic = false;
		}
	}

	void StartAmbiantMusic ()
	{
		if(whereIam=="ftue")
		{

			if(Cristal.instance.nbWarps>1)
			{

				MusicAmbientFTUE02.instance.PlayMusicFtue02();
			}

		}
		else if(whereIam=="cave")
		{
			MusicAmbientCave.instance.PlayMusicCave();
		}
		else if(whereIam=="LD3")
		{
			MusicAmbientLD3.instance.PlayMusicLD3();
		}
	}

}
