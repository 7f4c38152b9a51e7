using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// Fades the text colour and outline width on pointer hover.
/// </summary>
public class TMPTextAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
  private TextMeshProUGUI tmpText; // Reference to the TextMeshProUGUI component
  /// <summary>
  /// Components are written as 0-255 over 255 to give the 0-1 range Color uses.
  /// </summary>
  private Color highlightColor = new Color(0xFF / 255f, 0xC7 / 255f, 0x57 / 255f, 255 / 255f); // Orange highlight color
  private Color originalColor; // Original color of the text
  private const float transitionDuration = 0.2f; // Duration for color and outline transitions

  void Awake()
  {
    tmpText = GetComponent<TextMeshProUGUI>(); // Get the TextMeshProUGUI component
    originalColor = tmpText.faceColor; // Store the original face color
  }

  public void OnPointerEnter(PointerEventData eventData)
  {
    // Stops any fade still running so two coroutines never write the same fields.
    StopAllCoroutines(); // Stop any ongoing animations
    StartCoroutine(AnimateText(highlightColor, 0.2f, transitionDuration)); // Animate to highlight color and outline
  }

  public void OnPointerExit(PointerEventData eventData)
  {
    StopAllCoroutines(); // Stop any ongoing animations
    // The exit fade ends at an outline of 0.1 rather than the 0.2 used on hover.
    StartCoroutine(AnimateText(originalColor, 0.1f, transitionDuration)); // Animate back to original color and outline
  }

  // Corrotina para animar a cor e a grossura do contorno
  IEnumerator AnimateText(Color targetColor, float targetOutlineWidth, float transitionDuration)
  {
    float elapsedTime = 0f; // Track the elapsed time

    // Store the initial color and outline width for interpolation
    Color startColor = tmpText.faceColor;
    float startOutlineWidth = tmpText.outlineWidth;

    // Loop until the transition is complete
    while (elapsedTime < transitionDuration)
    {
      elapsedTime += Time.deltaTime; // Increment elapsed time by the time since last frame
      // t can go past 1 on the last frame; Lerp clamps it, and the final values are set after the
      // loop.
      float t = elapsedTime / transitionDuration; // Calculate the transition factor

      // Interpolate both the text color and outline width over time
      tmpText.faceColor = Color.Lerp(startColor, targetColor, t); // Interpolate the text color
      tmpText.outlineWidth = Mathf.Lerp(startOutlineWidth, targetOutlineWidth, t); // Interpolate the outline width

      yield return null; // Wait for the next frame
    }

    // Ensure final values are set after the interpolation completes
    tmpText.faceColor = targetColor; // Ensure the text color is set to the target color
    tmpText.outlineWidth = targetOutlineWidth; // Ensure the outline width is set to the target value
  }

  /// <summary>
  /// Restores only the colour, leaving the outline width where it was.
  /// </summary>
  public void ReturnOriginalColor()
  {
    StopAllCoroutines();
    tmpText.faceColor = originalColor; // Set the text back to the original face color
  }
}
