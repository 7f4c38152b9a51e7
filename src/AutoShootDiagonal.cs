/*
 * Fires timed volleys of diagonal bullet pairs once SpawnStatus reports spawn completed, taking
 * rate, count and prefab from ShipAttributes; Update counts the interval and Shoot places, scales
 * and launches each bullet toward -45° or -135°.
 */
using UnityEngine;

public class AutoShootDiagonal : MonoBehaviour
{
  private ShipAttributes shipAttributes;
  private SpawnStatus spawnStatus;
  private TimerController timerController;

  public Transform firePoint;
  public float spacingFactor;
  public float offsetY;

  private float fireTimer;
  private const float timeToScale = 25f;

  void Start()
  {
    shipAttributes = GetComponent<ShipAttributes>();
    spawnStatus = GetComponent<SpawnStatus>();
    timerController = FindObjectOfType<TimerController>();
    // Starting at the full interval makes the first volley fire on the first frame after spawn
    // completes.
    fireTimer = 1f / shipAttributes.AttackSpeed;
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
          Shoot(i, 45f, -45f);
          Shoot(i, -45f, -135f);
        }
        fireTimer = 0f;
      }
    }
  }

  private void Shoot(int i, float bulletRotation, float shootAngle)
  {
    // The crossed vector points sideways to firePoint, and the centred index spreads bullets
    // evenly, e.g. Bullets = 3 gives offsets -1, 0 and 1 times spacingFactor.
    Vector3 bulletPosition = firePoint.position + Vector3.Cross(firePoint.up, Vector3.forward) * (i - (shipAttributes.Bullets - 1) / 2f) * spacingFactor;
    bulletPosition.y -= offsetY;
    GameObject bullet = Instantiate(shipAttributes.BulletPrefab, bulletPosition, Quaternion.Euler(0, 0, shipAttributes.BulletPrefab.transform.eulerAngles.z + bulletRotation));

    BulletAttributes bulletScript = bullet.GetComponent<BulletAttributes>();

    if (bulletScript != null && timerController != null)
    {
      // Bullet strength steps up once per 25 seconds of game time, e.g. 60 seconds gives level 2.
      bulletScript.ScaleAttributes(Mathf.FloorToInt(timerController.TimeInSeconds / timeToScale));
    }

    bullet.transform.localScale = new Vector3(bulletScript.Size.x, bulletScript.Size.y, 1f);
    bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(Mathf.Cos(shootAngle * Mathf.Deg2Rad), Mathf.Sin(shootAngle * Mathf.Deg2Rad)) * bulletScript.Speed;
  }
}
