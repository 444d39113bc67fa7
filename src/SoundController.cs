/*
 * Plays the magic clip once on its audio source when asked.
 */
using UnityEngine;

public class SoundController : MonoSingleton<SoundController> {
	public AudioSource audioSource;
	public AudioClip magicClip;

	public void MagicSound() {
		audioSource.PlayOneShot(magicClip);
	}
}
