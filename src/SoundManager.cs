/*
 * Shows one of two sound icons from the saved setting. SoundOn flips the setting, stores it in
 * PlayerPrefs and fades the music out or back in over two seconds.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class SoundManager : MonoBehaviour
{
	public GameObject soundOn;
	public GameObject soundOff;
	public GameState gameState;

	private bool sound = true;

	void Start()
	{
		sound = gameState.soundOn;
		if (sound) {
			soundOn.SetActive (sound);
			soundOff.SetActive (false);
		} else {
			soundOn.SetActive (sound);
			soundOff.SetActive (true);
		}
	}

	public void SoundOn()
	{		
		// Flips the value held in gameState rather than the local field, so gameState stays the
		// single source of the setting.
		sound = !gameState.soundOn;
		gameState.soundOn = sound;

		if (sound) {
			PlayerPrefs.SetInt("SoundOn",1);
		} else {
			PlayerPrefs.SetInt("SoundOn",0);
		}		

		if (sound) {
			soundOn.SetActive (sound);
			soundOff.SetActive (false);
			gameState.audioManager.UnfadeMusic (2.0f);
		} else {			
			soundOn.SetActive (sound);
			soundOff.SetActive (true);
			gameState.audioManager.FadeMusic (2.0f);
		}
	}

}
