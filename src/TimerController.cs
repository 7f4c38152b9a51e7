/*
 * Counts elapsed time from the first frame and shows it as a minutes:seconds label. Time only
 * builds up while the clock runs; stopping it keeps the value.
 */
using UnityEngine;
using TMPro;

public class TimerController : MonoBehaviour
{
  public TextMeshProUGUI clockText;

  private float timeInSeconds;
  private bool clockRunning;

  void Start()
  {
    clockRunning = true;
  }

  void Update()
  {
    if (clockRunning)
    {
      timeInSeconds += Time.deltaTime;
      UpdateClockDisplay();
    }
  }

  public void StartClock()
  {
    clockRunning = true;
  }

  public void StopClock()
  {
    clockRunning = false;
  }

  public void ResetClock()
  {
    // Resetting does not stop the clock, so a running clock keeps counting from zero.
    timeInSeconds = 0f;
    UpdateClockDisplay();
  }

  private void UpdateClockDisplay()
  {
    int minutes = Mathf.FloorToInt(timeInSeconds / 60f);
    // The remainder drops whole minutes before flooring, so 125.7 seconds shows as "02:05".
    int seconds = Mathf.FloorToInt(timeInSeconds % 60f);
    clockText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
  }
  public float TimeInSeconds
  {
    get { return timeInSeconds; }
  }
}
