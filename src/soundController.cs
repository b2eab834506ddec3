/*
 * Plays effects from indexed AudioSource arrays and a hammer source, each through play, which
 * checks the sfx setting on gameController.ggc.ui at the moment of the call; music starts and
 * stops on its own and ignores that setting.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Sound effects play only while sfx is enabled in the settings. Music is switched separately.
/// </summary>
public class soundController : MonoBehaviour
{
    public AudioSource[] sounds;
    public AudioSource[] uiSounds;
    public AudioSource hammer;
    public AudioSource music;

    public void playSound(int id)
    {
        play(sounds[id]);
    }
    public void playUISound(int id)
    {
        play(uiSounds[id]);
    }
    public void playHammer(Transform pos)
    {
        hammer.transform.position = pos.position;
        play(hammer);
    }
    public void playWater(Transform pos, int id)
    {
        sounds[id].transform.position = pos.position;
        play(sounds[id]);
    }
    void play(AudioSource source)
    {
        if (gameController.ggc.ui.sfx_enabled)
        {
            source.Play();
        }
    }
    public IEnumerator playMusic()
    {
        // playMusic ends at once and starts the music only when it is stopped, so repeated calls
        // never restart the track.
        if (!music.isPlaying)
        {
            music.Play();
        }
        yield break;
    }
    public void stopMusic()
    {
        music.Stop();
    }
}
