/*
 * Reads Fire1 each frame and fires hitscan 2D raycasts from a point ahead of the holder, damaging
 * enemy components within a camera-based range. Update picks single shots when fireRate is 0 and
 * timed held fire otherwise, widens spread while held, and skips shooting while the parent's
 * platformer controller reports a punch. Shoot stores bulletRotation and RandombulletRotation,
 * applies damage with floating text, and calls Effect at a throttled rate. Effect reads those
 * rotation fields, so Shoot must set them first. Each shot also pushes a tagged cloth with wind
 * that stopWind clears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Weapon : MonoBehaviour {

    /// <summary>
    /// Damage per hit; the crit component receives twice this, so 10 becomes 20.
    /// </summary>
    public int damage = 10;
    /// <summary>
    /// Update overwrites this every frame from the camera's x position, so the inspector value is
    /// replaced from the first Update on.
    /// </summary>
    public float range = 30f;
    /// <summary>
    /// Shots per second while Fire1 is held, where 0 means one shot per press. For example, 10
    /// allows a shot every 0.1 s.
    /// </summary>
    public float fireRate;
    /// <summary>
    /// Maximum visual effects per second. Shots between effect times still deal damage but draw no
    /// trail, flash, shell or shake.
    /// </summary>
    public float effectSpawnRate = 10f;
    public LayerMask whatToHit;
    public Transform BulletTrailPrefab;
    /// <summary>
    /// Written by Shoot and read by Effect for the trail and muzzle flash, so it reflects the
    /// latest shot.
    /// </summary>
    public Quaternion bulletRotation;
    public Transform MuzzleFlashPrefab;
    public AudioSource[] aSources;
    public Transform ShellEjectionPoint;
    public Transform ShellPrefab;
    public Transform bulletDebris;
	public Transform hitPrefab;
	public Transform damageTextPrefab;
	public Transform damageTextCritPrefab;
    public float camShakeAmt = 0.1f;
    public float camShakeLength = 0.1f;
	private CameraShake camShake;
    public bool isPunching;
    public bool canShoot = true;

    /// <summary>
    /// Spread starts from accuracyStart after a release and grows by accuracyRate per held
    /// automatic shot. Update caps it at 0.15.
    /// </summary>
    private float accuracyStart = 0.002f;
    private float accuracyRate = 0.007f;

    /// <summary>
    /// Shell rotation, set in Shoot and read in Effect.
    /// </summary>
    Quaternion RandombulletRotation;

    float timeToFire = 0;
    Transform firePoint;
    /// <summary>
    /// Half-width of the random vertical part of the shot direction. It starts at 0 until the first
    /// Fire1 release sets it to accuracyStart.
    /// </summary>
    float accuracy;
    float timeToSpawnEffect = 0;
    Vector3 difference;
    GameObject cam;
    GameObject cloth;
    Transform player;
    Transform punch;

    void Awake () {

        // Update reads the PlatformerCharacter2D punch state from this parent.
        player = transform.parent;
        // firePoint only parents the muzzle flash. The ray origin is computed from this transform
        // instead.
        firePoint = transform.FindChild("FirePoint");
        cloth = GameObject.FindWithTag("Cloth");
        if (firePoint == null)
        {
            Debug.Log("No FirePoint?");
        }
    }

	void Start()
	{
        cam = GameObject.FindWithTag("MainCamera");
		camShake = GameMaster.gm.GetComponent<CameraShake>();
        if(camShake == null)
		{
			Debug.LogError("no Camera Shake Script found on Game Master");
		}
	}
	
	// Update is called once per frame
	void Update () {

        // Single-shot mode: one shot per Fire1 press, with no spread growth.
        if (fireRate == 0)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                UnityStandardAssets._2D.PlatformerCharacter2D playerController = player.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>();
                // Read on each press, so a punch in progress cancels the shot.
                isPunching = playerController.isPunching;
                if (isPunching)
                {
                    return;
                }
                Shoot();
            }
        }
        else
        {
            if (Input.GetButton("Fire1") && Time.time > timeToFire)
            {
                // For example, fireRate 10 at Time.time 3.0 sets 3.1, so the next shot waits until
                // after 3.1.
                timeToFire = Time.time + 1 / fireRate;
                // Spread widens and the timer is consumed before the punch check. A shot cancelled
                // by a punch therefore still uses its slot and its spread step.
                accuracy += accuracyRate;
                UnityStandardAssets._2D.PlatformerCharacter2D playerController = player.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>();
                isPunching = playerController.isPunching;
                if (isPunching)
                {
                    return;
                }
                Shoot();
            }
        }
        if (Input.GetButtonUp("Fire1"))
        {
            accuracy = accuracyStart;  
        }
        // From 0.002, rising by 0.007 per shot, the 22nd held shot reaches 0.156 and is clamped to
        // 0.15.
        if (accuracy >= 0.15f)
        {
            accuracy = 0.15f;
        }

        // Range reaches 22 units past the camera's x on the facing side. For example, a camera at
        // x 10 and a weapon at x 5 facing right give 27. A scale x of exactly 0 leaves range
        // unchanged.
        if (gameObject.transform.localScale.x > 0)
        {
            range = cam.transform.position.x - transform.position.x + 22;
        }
        if (gameObject.transform.localScale.x < 0)
        {
            range = transform.position.x - cam.transform.position.x + 22;
        }


    }
    void Shoot()
    {
        // The origin sits 0.6 units ahead of the weapon, and the sign of localScale.x gives the
        // facing side.
        Vector2 firePointPosition = new Vector2(gameObject.transform.position.x + 0.6f * gameObject.transform.localScale.x, gameObject.transform.position.y);
        // Multiplying by localScale.x below mirrors the shot for a left-facing weapon. Since the x
        // part is 1, spread 0.15 keeps the angle within about 8.5 degrees.
        Vector2 shootDirection = new Vector2(1, Random.Range(-accuracy, accuracy));
        // The ray always reaches 300 units; range only decides below whether a hit deals damage.
        RaycastHit2D hit = Physics2D.Raycast(firePointPosition, shootDirection * transform.localScale.x, 300, whatToHit);
        // This vector points back toward the muzzle (on a miss, whose hit point is zero, back along
        // the shot), so adding 180 degrees turns the trail to face along the shot.
        Vector3 difference = hit.collider != null ? firePointPosition - hit.point : -shootDirection * transform.localScale.x;
        float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
        bulletRotation = Quaternion.Euler(0f, 0f, rotZ + 180);
        // Random.Range on ints gives 150 to 209, so the shell tilts between -30 and 29 whole
        // degrees from the shot direction.
        RandombulletRotation = Quaternion.Euler(0f, 0f, rotZ + Random.Range(150, 210));
        // Pushes the cloth opposite the facing and jitters it upward, and stopWind zeroes both
        // after 0.3 s. Each shot starts its own reset, so under rapid fire an earlier reset can
        // clear the wind until the next shot sets it again.
        cloth.GetComponent<Cloth>().externalAcceleration = new Vector3(-200 * gameObject.transform.localScale.x, 0, 0);
        cloth.GetComponent<Cloth>().randomAcceleration = new Vector3(0, 200, 0);
        StartCoroutine(stopWind());

        if (hit.collider == null)
        {
            Debug.DrawLine(firePointPosition, hit.point, Color.green, 0.05f);
            Debug.Log("Miss");
        }

        if (hit.collider != null)
        {
            //audio
            aSources[0].pitch = Random.Range(0.9f, 1.1f);
            aSources[0].Play();
            Debug.DrawLine(firePointPosition, hit.point, Color.red,0.05f);
            // A collider can carry more than one of these components. Each one found is damaged
            // separately when within range.
            Enemy enemy = hit.collider.GetComponent<Enemy>();
            EnemySepiks enemySepiks = hit.collider.GetComponent<EnemySepiks>();
            EnemySepiksCrit enemySepiksCrit = hit.collider.GetComponent<EnemySepiksCrit>();
            // Hits beyond range deal no damage, but the debris below still spawns.
            if (enemy != null && hit.distance <= range)
            {
                enemy.DamageEnemy(damage);
                Transform clone;
                // Floating number at the hit point, pushed along its right axis toward the facing
                // with an integer force of 150 to 199, then removed after 2 s.
                clone = Instantiate(damageTextPrefab, hit.point, transform.rotation) as Transform;
                Rigidbody2D clonebody = clone.GetComponent<Rigidbody2D>();
                Text text = clone.GetComponent<Text>();
                text.text = damage.ToString();
                text.color = Color.white;
                clonebody.AddForce(clone.transform.right * transform.localScale.x * Random.Range(150, 200));
                Destroy(clone.gameObject, 2);
            }
            if (enemySepiks != null && hit.distance <= range)
            {
                enemySepiks.DamageEnemy(damage);
                Transform clone;
                clone = Instantiate(damageTextPrefab, hit.point, transform.rotation) as Transform;
                Rigidbody2D clonebody = clone.GetComponent<Rigidbody2D>();
                Text text = clone.GetComponent<Text>();
                text.text = damage.ToString();
                text.color = Color.white;
                clonebody.AddForce(clone.transform.right * transform.localScale.x * Random.Range(150, 200));
                Destroy(clone.gameObject, 2);
            }
            if (enemySepiksCrit != null && hit.distance <= range)
            {
                // The crit component takes double damage and shows it in yellow from the crit
                // prefab.
                enemySepiksCrit.DamageEnemy(damage*2);
                Transform clone;
                clone = Instantiate(damageTextCritPrefab, hit.point, transform.rotation) as Transform;
                Rigidbody2D clonebody = clone.GetComponent<Rigidbody2D>();
                Text text = clone.GetComponent<Text>();
                text.text = (damage*2).ToString();
                text.color = Color.yellow;
                clonebody.AddForce(clone.transform.right * transform.localScale.x * Random.Range(150, 200));
                Destroy(clone.gameObject, 2);
            }
            // A collider named Ring_01 shows Immune! and takes no damage from this branch.
            if (hit.collider.name == "Ring_01")
            {
                Transform clone;
                clone = Instantiate(damageTextPrefab, hit.point, transform.rotation) as Transform;
                Rigidbody2D clonebody = clone.GetComponent<Rigidbody2D>();
                Text text = clone.GetComponent<Text>();
                text.text = "Immune!";
                text.color = Color.white;
                clonebody.AddForce(clone.transform.right * transform.localScale.x * Random.Range(150, 200));
                Destroy(clone.gameObject, 2);
            }



            //clone debris on bullet-hit
            Transform clone2;
            // Debris spawns on every hit, whatever the collider or distance.
            clone2 = Instantiate(bulletDebris, hit.point, transform.rotation) as Transform;
            Rigidbody2D clonebody2 = clone2.GetComponent<Rigidbody2D>();
            clonebody2.AddForce(clone2.transform.right *  transform.localScale.x * Random.Range(250, 350));
            clonebody2.AddTorque(Random.Range(1f, 2.5f));
            Destroy(clone2.gameObject, 2);
            }

        // With effectSpawnRate 10, effects spawn at most every 0.1 s. A faster fireRate leaves
        // some shots without effects.
        if (Time.time >= timeToSpawnEffect)
        {
            Vector3 hitPosition;
            Vector3 hitNormal;
            if (hit.collider == null)
            {
                // A miss's trail ends 50 times the shot direction ahead of the muzzle.
                hitPosition = firePointPosition + shootDirection * transform.localScale.x * 50;
                // Sentinel marking a miss. Real hit normals are unit length and never equal it, so
                // Effect compares against it to skip the hit particle.
                hitNormal = new Vector3(9999, 9999, 9999);
            }
            else
            {
                hitPosition = hit.point;
                hitNormal = hit.normal;
            }

            Effect(hitPosition, hitNormal);
            timeToSpawnEffect = Time.time + 1 / effectSpawnRate;
        }
    }

    void Effect(Vector3 hitPos, Vector3 hitNormal) //spawns effects
    {
        Vector2 firePointPosition = new Vector2(gameObject.transform.position.x + 0.6f * gameObject.transform.localScale.x, gameObject.transform.position.y);
        // The trail spans from the same origin as the raycast to hitPos and is removed after 0.05
        // s.
        Transform trail = Instantiate(BulletTrailPrefab, firePointPosition, bulletRotation) as Transform;
        LineRenderer lr = trail.GetComponent<LineRenderer>();
        if (lr != null)
        {
            lr.SetPosition(0, firePointPosition); //Starting position of the trail, same as the raycast
            lr.SetPosition(1, hitPos); //ending position, hitPoint(miss-check)

        }
        Destroy(trail.gameObject, 0.05f); //delete the trail after 0.05s

        if (hitNormal != new Vector3(9999, 9999, 9999))
        {
            // Turns the particle's x axis to the surface normal.
            Transform hitParticle = Instantiate(hitPrefab, hitPos, Quaternion.FromToRotation(Vector3.right, hitNormal)) as Transform;
            Destroy(hitParticle.gameObject, 0.2f);
        }

        //show a random-sized muzzleFlash for quite a short time

        Transform clone = Instantiate(MuzzleFlashPrefab, new Vector3((gameObject.transform.position.x + 0.6f * gameObject.transform.localScale.x), gameObject.transform.position.y, gameObject.transform.position.z), bulletRotation) as Transform;
        //parent muzzle to firepoint, so it moves along with the player
        clone.parent = firePoint;
        // Each flash gets a random uniform scale from 1 to 3.
        float size = Random.Range(1f, 3f);
        clone.localScale = new Vector3(size, size, size);
        Destroy(clone.gameObject, 0.04f);

        //Spawn Bullets
        
        Transform clone2;
        // The shell leaves ShellEjectionPoint along its tilted up axis, mirrored by facing, with
        // an integer force of 100 to 299.
        clone2 = Instantiate(ShellPrefab, ShellEjectionPoint.position, RandombulletRotation) as Transform;
        Rigidbody2D clonebody2 = clone2.GetComponent<Rigidbody2D>();
        
        clonebody2.AddForce(clone2.transform.up * gameObject.transform.localScale.x * Random.Range(100, 300));
        clonebody2.AddTorque(Random.Range(0.2f, 0.5f));
        Destroy(clone2.gameObject, 2);


        // Runs once per effect, so shake is throttled by effectSpawnRate too.
        camShake.Shake(camShakeAmt, camShakeLength);
    }

    IEnumerator stopWind()
    {
        // Clears the wind Shoot set once 0.3 s have passed.
        yield return new WaitForSeconds(0.3f);
        cloth.GetComponent<Cloth>().externalAcceleration = Vector3.zero;
        cloth.GetComponent<Cloth>().randomAcceleration = Vector3.zero;
    }

       
}
