/*
 * Plays footstep one-shots chosen at random from the clip array that matches groundSurface. Walk
 * steps play on walkSource and run steps on runSource. Each run step also adds a random clothes
 * rustle on its own source. One-shots let consecutive steps overlap instead of cutting each other
 * short.
 */
using UnityEngine;

public class PlayerFootsteps : MonoBehaviour 
{
	/// <summary>
	/// The surface value picks which clip array a step draws from, and each named value has its own
	/// branch.
	/// </summary>
	public enum GroundSurface {Dirt, Ice, Snow, Stone};
	public GroundSurface groundSurface;
	
	public AudioSource walkSource;
	public AudioSource runSource;
	public AudioSource clothesSource;

	int footstepToPlay;
	int clotheToPlay;
	
	//footsteps Dirt
	public AudioClip[] fsWalkDirt;
	public AudioClip[] fsRunDirt;
	//footsteps Ice
	public AudioClip[] fsWalkIce;
	public AudioClip[] fsRunIce;
	//footsteps Snow
	public AudioClip[] fsWalkSnow;
	public AudioClip[] fsRunSnow;
	//footsteps Stone
	public AudioClip[] fsWalkStone;
	public AudioClip[] fsRunStone;
	//Footstep clothes
	public AudioClip[] fsClothes;
	
	
	public void PlayWalkFootstep()
	{
		//Footsteps dirt
		if(groundSurface == GroundSurface.Dirt)
		{
			// The int form of Random.Range excludes its upper bound, so a length of 4 yields an
			// index from 0 to 3. Each array used must hold at least one clip.
			footstepToPlay = Random.Range(0,fsWalkDirt.Length);
			walkSource.PlayOneShot(fsWalkDirt[footstepToPlay]);
		}
		//Footsteps ice
		else if(groundSurface == GroundSurface.Ice)
		{
			footstepToPlay = Random.Range(0,fsWalkIce.Length);
			walkSource.PlayOneShot(fsWalkIce[footstepToPlay]);
		}
		//Footsteps snow
		else if(groundSurface == GroundSurface.Snow)
		{
			footstepToPlay = Random.Range(0,fsWalkSnow.Length);
			walkSource.PlayOneShot(fsWalkSnow[footstepToPlay]);
		}
		//Footsteps stone
		else if(groundSurface == GroundSurface.Stone)
		{
			footstepToPlay = Random.Range(0,fsWalkStone.Length);
			walkSource.PlayOneShot(fsWalkStone[footstepToPlay]);
		}
		else
		{
			footstepToPlay = Random.Range(0,fsWalkStone.Length);
			walkSource.PlayOneShot(fsWalkStone[footstepToPlay]);
		}
	}
	
	
	public void PlayRunFootstep()
	{
		// The clothes layer plays before, and independently of, the surface branch, so it sounds
		// on every run step.
		clotheToPlay = Random.Range(0,fsClothes.Length);
		clothesSource.PlayOneShot(fsClothes[clotheToPlay]);

		//Footsteps dirt
		if(groundSurface == GroundSurface.Dirt)
		{
			footstepToPlay = Random.Range(0,fsRunDirt.Length);
			runSource.PlayOneShot(fsRunDirt[footstepToPlay]);
		}
		//Footsteps ice
		else if(groundSurface == GroundSurface.Ice)
		{
			footstepToPlay = Random.Range(0,fsRunIce.Length);
			runSource.PlayOneShot(fsRunIce[footstepToPlay]);
		}
		//Footsteps snow
		else if(groundSurface == GroundSurface.Snow)
		{
			footstepToPlay = Random.Range(0,fsRunSnow.Length);
			runSource.PlayOneShot(fsRunSnow[footstepToPlay]);
		}
		//Footsteps stone
		else if(groundSurface == GroundSurface.Stone)
		{
			footstepToPlay = Random.Range(0,fsRunStone.Length);
			runSource.PlayOneShot(fsRunStone[footstepToPlay]);
		}
		else
		{
			// Unlike the named branches, this fallback plays on the object's own audio source
			// rather than runSource.
			footstepToPlay = Random.Range(0,fsRunStone.Length);
			gameObject.audio.PlayOneShot(fsRunStone[footstepToPlay]);
		}
	}
	
	
}
