using UnityEngine;
using System.Collections;

/// <summary>
/// Menu helpers of the range: weapon names by weapon ID, the menu music's fades, and the weapon
/// unlocked by a watched reward video.
/// </summary>
public class UIScript : MonoBehaviour {

    public string[] tmpName;
    public AudioSource music;
    public float fadeTime = 1f;
    float musicVolume;

    public void MusicFadeIn()
    {
        musicVolume = 1f;
        StopCoroutine("FadeMusic");
        StartCoroutine("FadeMusic");
    }

    public void MusicFadeOut()
    {
        musicVolume = 0f;
        StopCoroutine("FadeMusic");
        StartCoroutine("FadeMusic");
    }

    IEnumerator FadeMusic()
    {
        while (music.volume != musicVolume)
        {
            music.volume = Mathf.MoveTowards(music.volume, musicVolume, Time.deltaTime / fadeTime);
            yield return null;
        }
    }

    /// <summary>
    /// Unlocks the weapon last looked at, once GameModeSelection reports a watched video.
    /// </summary>
    public void Unlock()
    {
        if (GameModeSelection.unlockWeapon)
        {
            PlayerPrefs.SetInt("gun" + PlayerPrefs.GetInt("lastLookedWeapon") + "unlocked", 1);
            PlayerPrefs.Save();
            GameModeSelection.unlockWeapon = false;
        }
    }
}
