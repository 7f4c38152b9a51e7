using UnityEngine;

/// <summary>
/// Fires straight volleys along the ship's down axis, with the same spread and time scaling as the
/// diagonal shooter.
/// </summary>
public class AutoShootStraight : MonoBehaviour
{
  private ShipAttributes shipAttributes;
  private SpawnStatus spawnStatus;
  private TimerController timerController;

  public Transform firePoint; // Define a posição onde o bullet é instanciado
  public float spacingFactor; // Fator de espaçamento
  public float offsetY; // Deslocação ao longo do eixo Y

  private float fireTimer;
  private const float timeToScale = 25f;

  void Start()
  {
    shipAttributes = GetComponent<ShipAttributes>();
    spawnStatus = GetComponent<SpawnStatus>();
    timerController = FindObjectOfType<TimerController>();
    // Starting full makes the first shot fire immediately.
    fireTimer = 1f / shipAttributes.AttackSpeed; // Initialize the timer to shoot immediately
  }

  void Update()
  {
    if (spawnStatus.SpawnCompleted)
    {
      fireTimer += Time.deltaTime;

      if (fireTimer >= 1f / shipAttributes.AttackSpeed)
      {
        for (int i = 0; i < shipAttributes.Bullets; i++)
        {
          // Calcula a posição do bullet
          Vector3 bulletPosition = firePoint.position + Vector3.Cross(firePoint.up, Vector3.forward) * (i - (shipAttributes.Bullets - 1) / 2f) * spacingFactor;
          bulletPosition.y -= offsetY; // Aplica a deslocação vertical

          // Cria uma nova instância da prefab do bullet na posição calculada
          GameObject bullet = Instantiate(shipAttributes.BulletPrefab, bulletPosition, Quaternion.Euler(0, 0, shipAttributes.BulletPrefab.transform.eulerAngles.z));

          BulletAttributes bulletScript = bullet.GetComponent<BulletAttributes>();

          if (bulletScript != null && timerController != null)
          {
            // The bullet strength steps up once every 25 seconds of play.
            bulletScript.ScaleAttributes(Mathf.FloorToInt(timerController.TimeInSeconds / timeToScale));
          }

          // Apply the scaling
          bullet.transform.localScale = new Vector3(bulletScript.Size.x, bulletScript.Size.y, 1f);

          // The negative up axis makes bullets travel away from the ship's nose, down the screen
          // for an unrotated enemy.
          bullet.GetComponent<Rigidbody2D>().velocity = -transform.up * bulletScript.Speed;
        }

        // Reinicia o timer de tiro
        fireTimer = 0f;
      }
    }
  }
}
