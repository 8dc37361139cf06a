using UnityEngine;

public class SoundControllerScript : MonoBehaviour {
	public AudioClip _soundHitAtRim;
	public AudioClip _soundBallHitAtGround;
	public AudioClip _soundBallInNet;
	public AudioClip _soundGameOver;
	public AudioClip _soundHighScore;

	public void PlaySoundHitAtRim() {
		PlaySound(_soundHitAtRim);
	}

	public void PlaySoundBallHitAtGround() {
		PlaySound(_soundBallHitAtGround);
	}

	public void PlaySoundBallInNet() {
		PlaySound(_soundBallInNet);
	}

	public void PlaySoundGameOver() {
		PlaySound(_soundGameOver);
	}

	public void PlaySoundHighScore() {
		PlaySound(_soundHighScore);
	}

	private void PlaySound(AudioClip clip) {
		if (!Utils.GetSoundStatus()) {
			return;
		}

		AudioSource source = GetComponent<AudioSource>();
		source.clip = clip;
		source.Play();
	}
}
