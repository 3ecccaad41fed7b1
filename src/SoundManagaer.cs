/*
 * Keeps one persistent sound object that plays and stops the game's clips by fixed positions in
 * the gameSFX array and applies a saved mute setting. Awake and soundOnOff both set isSoundOn from
 * the musicOn preference and then call toggleSoundButton, which shows the matching child of
 * soundHandler and mutes or unmutes every clip.
 */
using UnityEngine;

public class SoundManagaer : MonoBehaviour {
	
	public static SoundManagaer _obj;

	public GameObject soundHandler;
	public AudioSource[] gameSFX;
	private bool isSoundOn;
	
    void Awake()
    {
        // The first instance is kept across scene loads; any later copy destroys its own
        // GameObject.
        if (_obj)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _obj = this;
            DontDestroyOnLoad(this);
        }

        // A musicOn value of 0 means sound on, and GetInt returns 0 for a missing key, so a fresh
        // install starts with sound on.
        if (PlayerPrefs.GetInt("musicOn") == 0)
        {
            isSoundOn = true;
        }
        else
        {
            isSoundOn = false;
        }
        EnableSoundHandler();
    }
	
	public void soundOnOff()
	{
		if (PlayerPrefs.GetInt( "musicOn" ) == 0)
		{
			PlayerPrefs.SetInt( "musicOn" ,1);
			isSoundOn = false;
		}
		else {
			PlayerPrefs.SetInt("musicOn" ,0);
			isSoundOn = true;
		}
		toggleSoundButton();
	}
	void EnableSoundHandler()
	{
		toggleSoundButton();
	}
	
	public void toggleSoundButton()
	{
		if (soundHandler != null) {
			// Child 0 is the sound-on icon and child 1 the sound-off icon, so soundHandler needs
			// at least two children.
			if (isSoundOn) {
				soundHandler.transform.GetChild (0).gameObject.SetActive (true);
				soundHandler.transform.GetChild (1).gameObject.SetActive (false);
			} else {
				soundHandler.transform.GetChild (0).gameObject.SetActive (false);
				soundHandler.transform.GetChild (1).gameObject.SetActive (true);
			}
		}

		// Muting is reapplied with or without a soundHandler, so the saved setting always reaches
		// the sounds.
		for (int i = 0; i < gameSFX.Length; i++) {
			gameSFX [i].mute = !isSoundOn;
		}
	}
	
	public void StopAllSounds()
	{
		for (int i = 0; i < gameSFX.Length; i++)
		{
			gameSFX[i].Stop();
		}
	}
	//game spec sound functions
	
	public void StopIntroMusic()
	{
		// Each play or stop method uses a fixed index, so gameSFX must hold at least 12 clips (0
		// to 11) in this order, or the call throws IndexOutOfRangeException.
		gameSFX[0].Stop();
	}
	public void PlayIntroMusic()
	{
		gameSFX[0].Play();
	}
	
	public void StopGameOverMusic()
	{
		gameSFX[1].Stop();
	}
	public void PlayGameOverMusic()
	{
		gameSFX[1].Play();
	}
	
	public void PlayBallHitSound()
	{
		gameSFX[2].Play();
	}
	
	public void PlayBowledSound()
	{
		// The bowled event starts two clips, 3 and 4, together.
		gameSFX[3].Play();
		gameSFX[4].Play();
	}
	
	public void PlaySixHitSound()
	{
		gameSFX[5].Play();
	}
	
	public void PlayMileStoneSound()
	{
		gameSFX[6].Play();
	}
	
	public void PlayCrowdSound()
	{
		gameSFX[7].Play();
	}
	
	public void GameOverSound()
	{
		gameSFX[8].Play();
	}
	
	public void FourHitSound()
	{
		gameSFX[9].Play();
	}

	public void PotBreakSound()
	{
		gameSFX[10].Play();
	}

	public void PlayInGameBGSound()
	{
		gameSFX [11].Play ();
	}

	public void StopInGameBGSound()
	{
		gameSFX [11].Stop ();
	}
}
