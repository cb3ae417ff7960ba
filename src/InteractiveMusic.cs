/*
 * Crossfades two music layers according to the player's health. While health is above 40 and music
 * is on, Update raises layer one toward the ceiling. Once health drops to 40 or lower, it fades
 * layer one down and layer two up at the crossfade rate. PlayMusic restarts both layers from
 * silence. StopMusic clears the playing flag so Update fades both layers out, and a coroutine
 * stops them one second after crossfadeTime.
 */
using UnityEngine;
using System.Collections;

public class InteractiveMusic : MonoBehaviour 
{

	public float fadeInTime;
	public float fadeOutTime;
	public float crossfadeTime;
	private float targetVolume;
	public bool criticalMusic;

	public AudioSource layer01Source;
	public AudioSource layer02Source;


	private bool musicIsPlaying;

	private lifeGauje _playerLife;

	

    void Start()
	{
		// Needs an object tagged Player that carries lifeGauje, because its hp drives every fade
		// decision in Update.
		_playerLife = GameObject.FindGameObjectWithTag("Player").GetComponent<lifeGauje>();

		musicIsPlaying = true;
		// Layer two's inspector volume is read here, before it is zeroed, and becomes the ceiling
		// for both layers.
		targetVolume = layer02Source.volume;
		criticalMusic = false;
		layer02Source.volume = 0f;
    }

	IEnumerator StopMusicSources(){
		yield return new WaitForSeconds(crossfadeTime + 1);
		layer01Source.Stop();
		layer02Source.Stop();
	}
    
    public void PlayMusic()
	{
		criticalMusic = false;
		layer01Source.volume = 0f;
		layer02Source.volume = 0f;
		layer01Source.Play();
		layer02Source.Play();
		musicIsPlaying = true;
    }
	
	public void StopMusic()
	{
		musicIsPlaying = false;
		StartCoroutine("StopMusicSources");
    }
    
    
    void Update()
	{

		// The rate is 1/fadeInTime per second, so with fadeInTime 2 the layer climbs 0.5 per
		// second.
		if (musicIsPlaying && _playerLife.hp > 40 && layer01Source.volume < targetVolume)
						layer01Source.volume += (Time.deltaTime * (1 / fadeInTime));
		
		if (_playerLife.hp <= 40 && layer02Source.volume <= targetVolume)
						layer02Source.volume += (Time.deltaTime * (1 / crossfadeTime));
		
		if (_playerLife.hp <= 40 && layer01Source.volume >= 0)
						layer01Source.volume -= (Time.deltaTime * (1 / crossfadeTime));

		if (!musicIsPlaying && layer02Source.volume >= 0)
						layer02Source.volume -= (Time.deltaTime * (1 / fadeOutTime));
		
		
		if (!musicIsPlaying && layer01Source.volume >= 0)
						layer01Source.volume -= (Time.deltaTime * (1 / fadeOutTime));

    }
}
