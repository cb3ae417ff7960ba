/*
 * Plays a melee hit as three layered one-shots, each with an independently random clip through its
 * own AudioSource.
 */
using UnityEngine;

public class SfxplayerHitCac : MonoBehaviour
{
	public AudioSource sourceImpact;
	public AudioClip[] impactAssets;

	public AudioSource sourceBones;
	public AudioClip[] bonesAssets;

	public AudioSource sourceBlood;
	public AudioClip[] bloodAssets;

	private int impactToPlay;
	private int bonesToPlay;
	private int bloodToPlay;

	public void PlaySfxPlayerHitCac()
	{
		// Integer Random.Range excludes the max, so 3 clips give index 0, 1 or 2; each array needs
		// a clip.
		impactToPlay 	= Random.Range(0, impactAssets.Length);
		bonesToPlay 	= Random.Range(0, bonesAssets.Length);
		bloodToPlay 	= Random.Range(0, bloodAssets.Length);

		sourceImpact.PlayOneShot(impactAssets[impactToPlay]);
		sourceBones.PlayOneShot(bonesAssets[bonesToPlay]);
		sourceBlood.PlayOneShot(bloodAssets[bloodToPlay]);
	}
}
