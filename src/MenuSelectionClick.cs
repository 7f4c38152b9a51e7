using UnityEngine;

public class MenuSelectionClick : MonoBehaviour
{
  public AudioSource audioSource; // Component for the sound

  // Method to play the sound
  public void PlaySound()
  {
    // With no source or clip the click is silent instead of throwing.
    if (audioSource != null && audioSource.clip != null)
    {
      audioSource.Play();
    }
  }
}
