/*
 * Plays background music chosen at random from one of three clip arrays according to the scene
 * name in the shared GameState, plus short tap sounds on a second source. Start picks a track and
 * fades it in. LateUpdate then restarts a stopped track, flags a reload when a non-looping clip is
 * within one second of its end, picks the next track, and steps the volume down or up depending on
 * fadeMusic. FadeMusic and UnfadeMusic only set the direction and the rate, and the volume itself
 * changes frame by frame in LateUpdate.
 */
using UnityEngine;

public class AudioSoundManager :  MonoBehaviour {

    public AudioClip[] evilSounds;
    public AudioClip[] lightSounds;
    public AudioClip[] choiseSound;
    public AudioClip[] menuSounds;
    public AudioClip[] tapSound;
    public AudioSource music;
    public AudioSource menuSound;
    public MusicStatus musicStatus;
    public bool musicStarted;
    public bool needReload;
    public enum MusicStatus {
        MenuMusic,
        LightMusic,
        DarkMusic
    }; 
    public GameState gameState;

	void Awake () {
        // Both sources are found by child name, so this object needs children named "music" and
        // "menuSounds" that carry AudioSource components.
        music = transform.Find("music").GetComponent<AudioSource>();
        menuSound = transform.Find("menuSounds").GetComponent<AudioSource>();
	}

    void Start()
    {
        // initVolume keeps the volume set on the source as the ceiling for fading in, and the
        // volume then starts at zero so the fade-in raises it gradually.
        initVolume = music.volume;
        music.volume = 0;
        if (gameState.levelName == "MainMenu")
        {
            PlayMenuMusic();
        }
        else if (gameState.levelName == "Dark")
        {
            PlayDarkMusic();
        }
        else if (gameState.levelName == "Light")
        {
            PlayLightMusic();
        }

        // With sound off a track is still chosen and started, but at volume zero, and LateUpdate
        // then pauses it.
        if (gameState.soundOn)
            UnfadeMusic(5);
    }
	
	void LateUpdate () {

        if (gameState.soundOn)
        { 
            // Resumes a track that was paused while sound was off, once sound is back on.
            if (musicStarted && !music.isPlaying)
            {
                music.Play();
            }
            
            if (musicStarted)
                CheckMusicStatus();

            // CheckMusicStatus sets needReload near the end of a non-looping clip, and each Play
            // method clears it, so only one new track starts.
            if (musicStarted && needReload) {
                if (gameState.levelName == "MainMenu")
                {
                    PlayMenuMusic();
                }
                else if (gameState.levelName == "Dark")
                {
                    PlayDarkMusic();
                }
                else if (gameState.levelName == "Light")
                {
                    PlayLightMusic();
                }
            }
        }
        else if (music.isPlaying && music.volume == 0)
        {
            music.Pause();
        }

        if (musicStarted)
        {
            if (fadeMusic)
            {
                if (music.volume > 0)
                {
                    // Each frame removes deltaTime / fadeTime, so with fadeTime 2 at 60 fps the
                    // volume drops by about 0.0083 per frame, and a value left just past zero is
                    // then set to exactly zero.
                    music.volume -= Time.deltaTime / fadeTime;
                }
                else if (music.volume != 0)
                {
                    music.volume = 0;
                }
            }
            else if (gameState.soundOn && music.volume < initVolume)
            {
                music.volume += Time.deltaTime / fadeTime;
            }
        }
	}

    int rand;

    public void PlayChoise()
    {
        // A new tap is skipped while the previous one is still playing.
        if (!menuSound.isPlaying && gameState.soundOn == true)
        {
            rand = Random.Range(0, tapSound.Length);

            menuSound.clip = tapSound[rand];
            menuSound.Play();
        }
    }

    /// <summary>
    /// 9999 marks that no track has been picked yet, so the first pick is accepted as it is.
    /// prevRand is shared by all three categories.
    /// </summary>
    int prevRand = 9999;
    
    void PlayMenuMusic()
    {
        musicStarted = true;
        
        rand = Random.Range(0, menuSounds.Length);
        if (prevRand == 9999)
        {
            prevRand = rand;
        }
        else 
        {
            // Draws again until the index differs from the previous track, and the Length > 1 test
            // keeps a one-clip array from looping forever.
            if (menuSounds.Length > 1 && prevRand == rand) {
                while (prevRand == rand)
                {
                    rand = Random.Range(0, menuSounds.Length);
                }
            }
        }
        prevRand = rand;

        music.clip = menuSounds[rand];
        music.Play();
        musicStatus = MusicStatus.MenuMusic;

        needReload = false;
    }

    void PlayDarkMusic()
    {
        musicStarted = true;

        rand = Random.Range(0, evilSounds.Length);
        if (prevRand == 9999)
        {
            prevRand = rand;
        }
        else
        {
            if (evilSounds.Length > 1 && prevRand == rand)
            {
                while (prevRand == rand)
                {
                    rand = Random.Range(0, evilSounds.Length);
                }
            }
        }
        prevRand = rand;

        music.clip = evilSounds[rand];
        music.Play();
        musicStatus = MusicStatus.DarkMusic;

        needReload = false;
    }

    void PlayLightMusic()
    {
        musicStarted = true;

        rand = Random.Range(0, lightSounds.Length);
        if (prevRand == 9999)
        {
            prevRand = rand;
        }
        else
        {
            if (lightSounds.Length > 1 && prevRand == rand)
            {
                while (prevRand == rand)
                {
                    rand = Random.Range(0, lightSounds.Length);
                }
            }
        }
        prevRand = rand;

        music.clip = lightSounds[rand];
        music.Play();
        musicStatus = MusicStatus.LightMusic;

        needReload = false;
    }

    void CheckMusicStatus() {
        // Both branches set needReload once less than a second is left, for example a 120 s clip
        // at time 119.5 leaves 0.5.
        if (!music.loop)
        {
            if (!music.isPlaying) {
                if (music.clip.length - music.time < 1f)
                    needReload = true;
            }
            else
            {
                if (music.clip.length - music.time < 1f)
                    needReload = true;
            }
        }
    }

    public bool fadeMusic;
    public float fadeTime;
    float initVolume;

    public void FadeMusic(float t) {
        fadeMusic = true;
        // The rate scales with the current volume: t = 4 at volume 0.5 gives fadeTime 2, so the
        // volume drops 0.5 per second and reaches zero in one second.
        fadeTime = music.volume != 0 ? t*music.volume : t;
    }

    public void UnfadeMusic(float t) {
        fadeMusic = false;
        // At volume zero, as after Start, fadeTime equals t, so Start's call with 5 raises the
        // volume by 0.2 per second.
        fadeTime = music.volume != 0 ? t-t*music.volume : t;
    }
}
