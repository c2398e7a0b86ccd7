using UnityEngine;

/// <summary>
/// Single instance kept alive across scene loads so the background music keeps playing through
/// scene changes.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    // audio source
    public AudioSource source;
    // all the audios
    public AudioClip bg1, bg2, click, win, lose, thrower, hit, hitShield;

    // start
    private void Start()
    {
        // setting reference
        if (instance == null)
        {
            // if no usage, set reference to this
            instance = this;
            // Without this, loading a new scene would destroy the source and cut the music.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // if have reference, destroy new gameobject
            Destroy(gameObject);
        }
    }

    // change to menu background audio
    public void playMenu()
    {
        // if last used it is not this audio, change it
        if (source.clip == bg2)
        {
            source.Stop();
            source.clip = bg1;
            source.Play();
        }
    }

    // change to game background audio
    public void playGame()
    {
        // if last used it is not this audio, change it
        if (source.clip == bg1)
        {
            source.Stop();
            source.clip = bg2;
            source.Play();
        }
    }

    // play a click button sound
    public void clickButton()
    {
        source.PlayOneShot(click);
    }

    // pause the loop and play win audio
    public void winG()
    {
        // Stop comes first so the background clip is silent while the win sound plays.
        source.Stop();
        source.PlayOneShot(win);
    }

    // pause the loop and play lose audio
    public void loseG()
    {
        source.Stop();
        source.PlayOneShot(lose);
    }

    // play throw audio
    public void throwP()
    {
        source.PlayOneShot(thrower);
    }

    // play hit audio
    public void hitP()
    {
        source.PlayOneShot(hit);
    }

    // play hit shield audio
    public void hitS()
    {
        source.PlayOneShot(hitShield);
    }
}
