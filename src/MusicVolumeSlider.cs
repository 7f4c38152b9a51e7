/*
 * Restores the saved music volume (0.5 when none is stored) to the source and slider;
 * SetMusicVolume writes slider changes back to the source and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicVolumeSlider : MonoBehaviour
{
  public AudioSource musicSource;
  public Slider musicVolumeSlider; // Adjusted to use Slider

  void Start()
  {
    float savedVolume = PlayerPrefs.GetFloat("musicVolume", 0.5f);
    musicSource.volume = savedVolume;

    if (musicVolumeSlider != null)
    {
      musicVolumeSlider.value = savedVolume;
    }
  }

  public void SetMusicVolume()
  {
    musicSource.volume = musicVolumeSlider.value;
    PlayerPrefs.SetFloat("musicVolume", musicSource.volume);
  }
}
