/*
 * Plays background music and sound effects through two AudioSource components and a mixer, and
 * keeps one instance alive across scene loads as Global.Audio. Awake either becomes that instance
 * or destroys its own object, applying the saved music and effect settings before starting the
 * main theme. Effect playback drops repeats of a clip name within a 0.1 second window, except
 * while time is paused. Mute calls store the source volume so unmuting can restore it, and the
 * fade coroutines step the music volume by 0.1 every 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour {

    public AudioMixer MainMixer;
    public AudioSource MusicSource;
    public AudioSource FXSource;
    public static Sounds Sounds;

    private AudioClip currentAudioClip;
    private float lastFrameSound;
    private float lastVolumeMusic;
    private float lastVolumeFX;

    /// <summary>
    /// Used as a set of clip names played in the current window; the values are always null and the
    /// field is shared by every instance.
    /// </summary>
    private static Dictionary<string, object> currentSounds = new Dictionary<string, object> ();

    public AudioManager () {
        MusicSource = null;
        FXSource = null;
    }

    private void Awake () {
        // The first manager to wake registers itself; any later copy, such as one in a reloaded
        // scene, removes its own object.
        if (Global.Audio == null) {
            Sounds = GetComponent<Sounds> ();
            MusicSource.loop = true;
            FXSource.loop = false;

            // Seeding the stored volumes first means MuteMusic(false) restores full volume (1)
            // when music is allowed.
            lastVolumeMusic = Global.Configuration.AllowMusic ? 1 : 0;
            lastVolumeFX = Global.Configuration.AllowSoundFX ? 1 : 0;
            MuteMusic (!Global.Configuration.AllowMusic);
            MuteFX (!Global.Configuration.AllowSoundFX);

            PlayMusic (Sounds.MUSIC_Main);
            Global.Audio = this;
            // DontDestroyOnLoad applies only to root objects, so the object is detached from its
            // parent first.
            transform.parent = null;
            DontDestroyOnLoad (gameObject);
        }
        else {
            Destroy (gameObject);
        }
    }

    /// <summary>
    /// Resumes the current clip if it was stopped, and does nothing when no clip has been assigned.
    /// </summary>
    public void PlayMusic () {
        if (!MusicSource.isPlaying && currentAudioClip != null) {
            MusicSource.Play ();
        }
    }

    public void PlayOneShot (AudioClip sound) {
        if (sound != null) {
            PlayOneShot (sound, 1.0f);
        }
    }

    public void PlayOneShot (AudioClip sound, float volumeScale) {
        if (FXSource == null || sound == null) {
            return;
        }

        // Time.time stops advancing at time scale 0, so the repeat window would never expire;
        // paused sounds skip the check.
        if (Time.timeScale == 0) {
            // Game is Paused
            FXSource.PlayOneShot (sound, volumeScale);
            return;
        }

        // Example: with lastFrameSound at 5.0, a call at 5.05 keeps the set, so the same clip name
        // is dropped, while a call at 5.11 clears it and starts a new window.
        if ((lastFrameSound + 0.1f) < Time.time) {
            // From the previous Frame
            currentSounds.Clear ();
            lastFrameSound = Time.time;
        }

        string name = sound.name;
        if (currentSounds.ContainsKey (name)) {
            return;
        }

        currentSounds.Add (name, null);
        FXSource.PlayOneShot (sound, volumeScale);
    }

    /// <summary>
    /// Asking for the clip already assigned returns without restarting it; passing null stops the
    /// music and clears the current clip.
    /// </summary>
    public void PlayMusic (AudioClip music) {
        if (currentAudioClip != null && currentAudioClip == music) {
            return;
        }

        MusicSource.Stop ();
        currentAudioClip = music;
        if (music != null) {
            MusicSource.clip = music;
            if (Global.Configuration.AllowMusic) {
                MusicSource.Play ();
            }
        }
    }

    public void MuteMusic (bool mute) {
        if (mute) {
            lastVolumeMusic = MusicSource.volume;
            MusicSource.volume = 0;
            // -80 dB is the mixer's usual silence floor and 0 dB is unity gain.
            MainMixer.SetFloat ("MusicVolume", -80.0f);
        }
        else {
            MusicSource.volume = Mathf.Clamp (lastVolumeMusic, 0.0f, 1.0f);
            MainMixer.SetFloat ("MusicVolume", 0.0f);
        }
    }

    public void MuteFX (bool mute) {
        if (mute) {
            lastVolumeFX = FXSource.volume;
            FXSource.volume = 0;
            MainMixer.SetFloat ("FxVolume", -80.0f);
        }
        else {
            MainMixer.SetFloat ("FxVolume", 0.0f);
            FXSource.volume = Mathf.Clamp (lastVolumeFX, 0.0f, 1.0f);
        }
    }

    public void SetVolume_Music (float volume) {
        MusicSource.volume = Mathf.Clamp (volume, 0.0f, 1.0f);
    }

    public void SetVolume_FX (float volume) {
        FXSource.volume = Mathf.Clamp (volume, 0.0f, 1.0f);
    }

    public void FadeInMusic (float endValue) {
        StartCoroutine (FadeInCoroutine (endValue));
    }

    private IEnumerator FadeInCoroutine (float endValue) {
        float end = Mathf.Clamp (endValue, 0.0f, 1.0f);
        // Each step adds 0.1, so fading from 0 to 1 takes about ten steps, roughly one second.
        while (MusicSource.volume < end) {
            MusicSource.volume += 0.1f;
            yield return new WaitForSeconds (0.1f);
        }
    }

    public void FadeOutMusic (float endValue) {
        StartCoroutine (FadeOutCoroutine (endValue));
    }

    private IEnumerator FadeOutCoroutine (float endValue) {
        float end = Mathf.Clamp (endValue, 0.0f, 1.0f);
        while (MusicSource.volume > end) {
            MusicSource.volume -= 0.1f;
            yield return new WaitForSeconds (0.1f);
        }
    }
}
