/*
 * Picks and plays the background track for the loaded scene and applies the player's saved music
 * switch and volume. Start reads both settings from PlayerPrefs into the global AudioListener and
 * syncs the volume scrollbar. It then chooses a clip by scene name, either a fixed clip or one
 * drawn at random from a pack by choose_song. changeAudioOnOff and changeAudioLevel write the same
 * PlayerPrefs keys back, so the next scene's Start restores them. Volume and pause are set on
 * AudioListener, so they affect every sound in the scene, not just this source.
 */
using UnityEngine;

using UnityEngine.UI;

public class AudioManager : MonoBehaviour 
{
    
	// AUDIO GAME
    public AudioClip SongGame1;
    public AudioClip SongGame2;
    public AudioClip SongGame3;
    public AudioClip SongGame4;
    public AudioClip SongGame5;
    public AudioClip SongGame6;
    public AudioClip SongGame7;
    
    // AUDIO ORDINARY SOUND
    public AudioClip SoundVideo1;
    public AudioClip SoundVideo2;
    public AudioClip SoundVideo3;
    public AudioClip SoundVideo4;
    public AudioClip SoundVideo5;
    public int CurrentLevel;

    /// <summary>
    /// Looked up in Start; changeAudioOnOff calls Stop and Play on it, so an AudioSource must be on
    /// this GameObject by then.
    /// </summary>
    private AudioSource audioSource;
    /// <summary>
    /// Holds only the last roll made by choose_song; no other method reads it.
    /// </summary>
    private float godOfRandom;
    /// <summary>
    /// Overwritten in Start from the MusicOn preference (1 is on, anything else off), so the
    /// Inspector value only matters before Start runs.
    /// </summary>
    public bool AudioOn = true;
    public Scrollbar scrollbar;
    public Button buttonOnOff;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;

    /// <summary>
    /// Cache filled lazily by the Instance property.
    /// </summary>
    private static AudioManager myInstance;


    public AudioManager()
    {
    }

    void Start() 
    {
        // The default of 1 means that, with no saved preference, music starts on.
        if (PlayerPrefs.GetInt("MusicOn", 1) == 1) 
        {
            AudioOn = true;
        } else {
            AudioOn = false;
        }
        // Volume is a 0 to 1 value, with 0.5 used when none is saved; it is set before
        // SetScrollerVolumeLevel so the scrollbar shows the stored level.
        AudioListener.volume = PlayerPrefs.GetFloat("VolumeLevel", 0.5f);
        // AudioListener.pause is global and outlives scenes, so it is cleared here before the
        // saved switch is applied below.
        AudioListener.pause = false;
        SetScrollerVolumeLevel();

        audioSource = GetComponent<AudioSource>();

        if (audioSource) 
        {
            // The first two levels of each stage draw from pack 1 and levels three to five from
            // pack 2, while the menu and Stage4_5 get fixed clips; a scene named nowhere here
            // keeps whatever clip the AudioSource already had.
            if (Application.loadedLevelName == "choose_level")
            {
                audioSource.clip = SongGame1;
            }

			if (Application.loadedLevelName == "Stage1_1")
			{
				audioSource.clip = choose_song(1);
			}

            if (Application.loadedLevelName == "Stage1_2")
            {
                audioSource.clip = choose_song(1);
            }

            if (Application.loadedLevelName == "Stage1_3")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage1_4")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage1_5")
            {
                audioSource.clip = choose_song(2);
            }

            /* ==================== STAGE 2 ==================== */

            if (Application.loadedLevelName == "Stage2_1")
            {
                audioSource.clip = choose_song(1);
            }

            if (Application.loadedLevelName == "Stage2_2")
            {
                audioSource.clip = choose_song(1);
            }

            if (Application.loadedLevelName == "Stage2_3")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage2_4")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage2_5")
            {
                audioSource.clip = choose_song(2);
            }

            /* ==================== STAGE 3 ==================== */
            
            if (Application.loadedLevelName == "Stage3_1")
            {
                audioSource.clip = choose_song(1);
            }

            if (Application.loadedLevelName == "Stage3_2")
            {
                audioSource.clip = choose_song(1);
            }

            if (Application.loadedLevelName == "Stage3_3")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage3_4")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage3_5")
            {
                audioSource.clip = choose_song(2);
            }

            /* ==================== STAGE 4 ==================== */
            
            if (Application.loadedLevelName == "Stage4_1")
            {
                audioSource.clip = choose_song(1);
            }

            if (Application.loadedLevelName == "Stage4_2")
            {
                audioSource.clip = choose_song(1);
            }

            if (Application.loadedLevelName == "Stage4_3")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage4_4")
            {
                audioSource.clip = choose_song(2);
            }

            if (Application.loadedLevelName == "Stage4_5")
            {
                audioSource.clip = SongGame7;
            }

            // With music off the clip is never started and the whole listener stays paused; with
            // music on, the saved volume is applied again.
            if (AudioOn == true) 
            {
                audioSource.Play();
                AudioListener.pause = false;
                AudioListener.volume = PlayerPrefs.GetFloat("VolumeLevel", 0.5f);
            } else {
                AudioListener.pause = true;
            }
        }
    }

    /// <summary>
    /// Finds an active AudioManager in the scene on first use and caches it; Unity's overloaded
    /// null check treats a destroyed object as null, so after a scene change the next access
    /// searches again.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof (AudioManager)) as AudioManager;
            }

            return myInstance;
        }
    }

    /// <summary>
    /// Pack 1 rolls a float in 0 to 2: above 1 gives SongGame2, otherwise SongGame3. Any other pack
    /// rolls in 0 to 3: below 1 gives SongGame4, above 1 up to 2 gives SongGame5, and anything else
    /// gives SongGame6. For example, 1.5 in pack 2 picks SongGame5 and 2.4 picks SongGame6.
    /// </summary>
    AudioClip choose_song(int pack)
    {
        AudioClip clip;

        if (pack == 1) {
            godOfRandom = Random.Range(0f, 2f);
            if (godOfRandom > 1)
            {
                clip = SongGame2;
            } else {
                clip = SongGame3;
            }
        } else {
           godOfRandom = Random.Range(0f, 3f);
           if (godOfRandom < 1) {
               clip = SongGame4;
           }  else if ((godOfRandom > 1) && (godOfRandom <= 2)) {
               clip = SongGame5;
           }else {
               clip = SongGame6;
           }
        }

        return clip;
    }

    /// <summary>
    /// The scrollbar is optional; scenes without one skip the sync.
    /// </summary>
    private void SetScrollerVolumeLevel()
    {
        if (scrollbar) {
            scrollbar.value = AudioListener.volume;
        }
    }

    /// <summary>
    /// Flips the music switch, saves it at once and swaps the button sprite; it needs buttonOnOff
    /// and audioSource assigned. Turning off stops the clip rather than pausing it, so turning back
    /// on plays it from the start.
    /// </summary>
    public void changeAudioOnOff() 
    {
        if (AudioOn) 
        {
            AudioOn = false;
            AudioListener.pause = true;
            PlayerPrefs.SetInt("MusicOn", 0);
            buttonOnOff.image.sprite = musicOffSprite;
            PlayerPrefs.Save();
            audioSource.Stop();
        } else 
        {
            AudioOn = true;
            AudioListener.pause = false;
            PlayerPrefs.SetInt("MusicOn", 1);
            buttonOnOff.image.sprite = musicOnSprite;
            PlayerPrefs.Save();
            audioSource.Play();
        }
    }

    /// <summary>
    /// Copies the scrollbar position, 0 to 1, into the global volume and saves it, so the next
    /// scene's Start restores the same level.
    /// </summary>
    public void changeAudioLevel() 
    {
        AudioListener.volume = scrollbar.value;
        PlayerPrefs.SetFloat("VolumeLevel", AudioListener.volume);
        PlayerPrefs.Save();
    }
}
