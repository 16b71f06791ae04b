/*
 * Fires a weapon and handles target locking for a Unity object. Update polls touches over fireGui
 * and calls Fire. Fire is throttled by FireRate. It either casts rays from Head that damage and
 * push what they hit, or launches a rigidbody projectile configured with damage, force and lock
 * data. Each shot also restarts the spread, recoil and slider timers that Update and
 * RecoilRecovery advance. LocateTarget acquires a tagged object ahead, OnGUI draws a jittered lock
 * marker on it, and OnGUI drops the lock when the object leaves the view.
 */
using UnityEngine;
using System.Collections;

public class Weapon : MonoBehaviour
{
    public enum WeaponType
    {
        Pistol,
        Rifle,
        Shotgun,
        GatlingGun,
        GrenadeLauncher,
        MissileLauncher
    }

    public WeaponType weaponType;

    public enum AmmoType
    {
        Raycast,
        Projectile
    }

    public AmmoType ammoType;

    /// <summary>
    /// Damage goes to Health.ReduceHealth or Explosive.damage; Force scales the push on rigidbodies
    /// hit by rays and is copied to Explosive.force; launchForce is the impulse given to
    /// projectiles.
    /// </summary>
    public int Damage = 50;
    public int Force = 10;
    public int launchForce = 50;

    public float recoilSpeed = 1.0f;
    /// <summary>
    /// Fire resets this to 0.2 and RecoilRecovery adds deltaTime until it reaches recoilSpeed, so
    /// with recoilSpeed 1.0 the recovery lasts about 0.8 seconds.
    /// </summary>
    private float initRecoilSpeed = 0.2f;
    public float recoilVertical = 0.1f;
    public float sliderDis = 0.2f;
    public float sliderSpeed = 1.0f;
    /// <summary>
    /// MovableEffect resets this to 0.2, and Update advances it by deltaTime while it stays below
    /// sliderSpeed.
    /// </summary>
    private float initSliderSpeed = 0.49f;

    /// <summary>
    /// Number of rays cast per Fire call; Start sets it to 10 for Shotgun and 1 otherwise.
    /// </summary>
    private int bulletsIn1Shot = 1;

    public float FireRate = 0.05f;
    public bool recoil = true;

    public GameObject BulletPrefab;
    public GameObject BulletSpawnPoint;
    public GameObject MuzzleFlashPrefab;
    public GameObject MovableModel;
    public GameObject Head;

    /// <summary>
    /// Spread: each ray direction gets a random offset in [-disperse, disperse]/100 per axis, so
    /// errorLimit 0.5 gives at most ±0.005 per component.
    /// </summary>
    public float disperse;
    public float errorLimit = 0.5f;

    public Texture2D crosshairTexture;
    public Texture2D lockedTexture;

    private Vector3 reloadOffset;
    private Vector3 reloadOffsetWorld;
    private Vector3 newPos;
    private Vector3 newDir;
    private Vector3 newDirCam;
    private Vector3 newPosMovable;

    public float sliderTorque;
    private float currentTorque;
    private float refVel;

    private RaycastHit hit;
    private GameObject flash;
    private AudioSource audioSource;

    public AudioClip[] ShootingSounds;
    /// <summary>
    /// Earliest Time.time at which Fire may shoot again.
    /// </summary>
    private float FireTimeStamp;

    private bool automatic = false;
    private float initFOV = 60f;
    public bool zoomable = false;
    public bool lockTarget = false;
    public float lockDistance = 400;
    /// <summary>
    /// Pixel jitter added to the lock marker's screen position, refreshed by Noises.
    /// </summary>
    private Vector3 lockGuiNoise = Vector3.zero;
    public string[] enemyTags;
    private GameObject target;

    /// <summary>
    /// Holds the ray hits of one shotgun shot; at most 10 rays are cast, so targetIndex stays
    /// within the array.
    /// </summary>
    private RaycastHit[] targets = new RaycastHit[10];

    public GUITexture fireGui;
    /// <summary>
    /// Static, so one value is shared by every Weapon instance.
    /// </summary>
    public static bool fireOccur;

    void Start()
    {
        fireOccur = false;

        if (weaponType == WeaponType.Shotgun)
        {
            bulletsIn1Shot = 10;
        }
        else
        {
            bulletsIn1Shot = 1;
        }

        audioSource = gameObject.AddComponent<AudioSource>();

        initFOV = Camera.main.camera.fieldOfView;

        if (weaponType == WeaponType.Rifle || weaponType == WeaponType.GatlingGun)
        {
            automatic = true;
        }
        StartCoroutine("Noises");
    }

    void Update()
    {
        // fireOccur ends up reflecting the last touch processed: a live touch over fireGui sets it
        // true and skips the reset, any other touch sets it false, and with no touches it keeps
        // its old value.
        for (int i = 0; i < Input.touchCount; i++) {
            if (Input.GetTouch(i).phase != TouchPhase.Ended) {
                if(fireGui.HitTest(Input.GetTouch(i).position))
                {
                    Fire();
                    fireOccur = true;
                    continue;
                }
            }
            fireOccur = false;
        }
        // Releasing the left mouse button resets the spread to zero.
        if (Input.GetMouseButtonUp(0))
        {
            disperse = 0;
        }

        if(lockTarget)
        {
            LocateTarget();
        }
        if (recoil)
        {
            RecoilRecovery();
        }

        if (sliderDis > 0 && MovableModel)
        {
            Vector3 moveInitPos = MovableModel.transform.parent.position;
            // Recomputes the slider target position only during the window after a shot, until the
            // timer reaches sliderSpeed.
            if (initSliderSpeed < sliderSpeed)

            {
                reloadOffsetWorld = transform.TransformDirection(reloadOffset);
                newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
                initSliderSpeed += Time.deltaTime;
            }
        }

        if (currentTorque > 0 && MovableModel)
        {
            // Spins the model by currentTorque degrees around z each frame while SmoothDamp eases
            // the torque toward zero over about half a second.
            MovableModel.transform.Rotate(new Vector3(0, 0, currentTorque));
            currentTorque = Mathf.SmoothDamp(currentTorque, 0, ref refVel, 0.5f);
        }
    }
    public void Fire()
    {
        // With several touches in one frame only the first call passes this check, and FireRate
        // 0.05 allows at most about 20 shots a second.
        if (Time.time > FireTimeStamp)
        {
            FireTimeStamp = Time.time + FireRate;

            if (weaponType == WeaponType.Shotgun)
            {
                // The shotgun always shoots at full spread.
                disperse = errorLimit;
            }
            Vector3 spawnPos;
            Quaternion spawnAngle;

            if(BulletSpawnPoint)
            {
                spawnAngle = BulletSpawnPoint.transform.rotation;
                spawnPos = BulletSpawnPoint.transform.position;
            }
            else
            {
                spawnPos = transform.position;
                spawnAngle = transform.rotation;
            }

            if (ammoType == AmmoType.Raycast)
            {
                int index = 0;

                int targetIndex = 0;

                for (; index < bulletsIn1Shot; index++)
                {
                    // Rays start at Head and follow its forward, not the spawn point's.
                    Vector3 addOffset = new Vector3(Random.Range(-disperse, disperse), Random.Range(-disperse, disperse), Random.Range(-disperse, disperse)) / 100;
                    Vector3 forward = Head.transform.forward + addOffset;
                    if (Physics.Raycast(Head.transform.position, forward, out hit))
                    {
                        Debug.Log("Bullet has hit : " + hit.transform.name + " at " + hit.distance + "m");
                        Debug.DrawLine(transform.position, hit.point);

                        if (weaponType == WeaponType.Shotgun)
                        {
                            // Only shotgun hits are recorded, one slot per ray that hits.
                            targets[targetIndex] = hit;
                            targetIndex++;
                        }

                        if (hit.transform.GetComponent<Health>())
                        {
                            hit.transform.GetComponent<Health>().ReduceHealth(Damage);
                        }

                        if (hit.rigidbody)
                        {
                            // The push follows the weapon's forward, not the possibly offset ray
                            // direction.
                            var forceVec = new Vector3(Force * transform.forward.x, Force * transform.forward.y, Force * transform.forward.z);
                            hit.rigidbody.AddForceAtPosition(forceVec, hit.point);
                        }
                        if (BulletPrefab)
                        {
                            GameObject bullet = (GameObject)Instantiate(BulletPrefab, spawnPos, spawnAngle);
                            // The visual bullet receives the hit data and is parented to the
                            // weapon.
                            bullet.GetComponent<GenericBullet>().target = hit;
                            bullet.transform.parent = transform;
                        }
                    }
                    else
                    {
                        Debug.Log("Bullet has hit : Nothing");
                        // A miss still spawns a visual bullet, but without hit data.
                        if (BulletPrefab)
                        {
                            GameObject bullet = (GameObject)Instantiate(BulletPrefab, spawnPos, spawnAngle);
                            bullet.transform.parent = transform;
                        }
                    }
                }
            }

            if (ammoType == AmmoType.Projectile)
            {
                if (BulletPrefab)
                {
                    GameObject bullet = (GameObject)Instantiate(BulletPrefab, spawnPos, spawnAngle);
                    // Projectiles get a single impulse along their own forward.
                    bullet.transform.rigidbody.AddForce(bullet.transform.forward * launchForce, ForceMode.Impulse);

                    if (bullet.GetComponent<Explosive>())
                    {
                        Explosive script = bullet.GetComponent<Explosive>();
                        script.damage = Damage;
                        script.force = Force;
                    }

                    if (bullet.GetComponent<MissileGuidance>())
                    {
                        MissileGuidance script = bullet.GetComponent<MissileGuidance>();
                        // Passes the current lock, which may be null, along with the settings
                        // guidance needs.
                        script.target = target;
                        script.owner = transform;
                        script.enemyTags = enemyTags;
                        script.lockTarget = lockTarget;
                        script.lockDistance = lockDistance;
                    }
                }
            }

            if (MuzzleFlashPrefab)
            {
                flash = (GameObject)Instantiate(MuzzleFlashPrefab, spawnPos, spawnAngle);
                flash.transform.parent = transform;
            }

            MovableEffect();

            if (automatic)
            {
                // Automatic weapons widen spread per shot by deltaTime*25: at 60 fps that is about
                // +0.42, so errorLimit 0.5 is reached on the second shot.
                disperse += Time.deltaTime * 25.0f;
                disperse = Mathf.Clamp(disperse, 0, errorLimit);

            }
            if (recoil)
            {
                initRecoilSpeed = 0.2f;
            }
            if (ShootingSounds.Length > 0)
            {
                // The integer Random.Range excludes its upper bound, so every clip index is valid.
                audioSource.PlayOneShot(ShootingSounds[Random.Range(0, ShootingSounds.Length)]);
            }
        }
    }
    /// <summary>
    /// Each pass jitters the marker by integer offsets (x 0–3, y and z 0–1) while a target exists,
    /// waits 0, 0.1 or 0.2 seconds, then starts a fresh copy of itself.
    /// </summary>
    IEnumerator Noises()
    {
        if (target)
        {
            lockGuiNoise = new Vector3(Random.Range(0, 4), Random.Range(0, 2), Random.Range(0, 2));
        }
        yield return new WaitForSeconds(Random.Range(0, 3) * 0.1f);
        StartCoroutine("Noises");
    }

    void OnGUI()
    {
        if (target && lockedTexture)
        {
            // A positive dot product means the target lies in front of the weapon.
            if (Vector3.Dot(transform.forward, target.transform.position - transform.position) > 0)
            {
                Vector3 pos = Camera.main.camera.WorldToScreenPoint(target.transform.position);
                Rect screenTest = new Rect(0, 0, Screen.width, Screen.height);
                // Contains tests only the x and y of the screen point.
                if (screenTest.Contains(pos))
                {
                    float distance = Vector3.Distance(transform.position, target.transform.position);

                    if (distance > lockDistance)
                    {
                        distance = lockDistance;
                    }

                    // Marker scale shrinks linearly from 0.55 at distance 0 to 0.1 at
                    // lockDistance; with lockDistance 400 and distance 200 it is 200/800*0.9+0.1 =
                    // 0.325.
                    float mapScale = ((lockDistance - distance) / (lockDistance * 2) * 0.9f) + 0.1f;

                    pos += lockGuiNoise;

                    // Screen points have their origin at the bottom left while GUI uses the top
                    // left, so y is flipped with Screen.height - pos.y.
                    GUI.DrawTexture(new Rect(pos.x - (lockedTexture.width * mapScale) / 2, Screen.height - pos.y - (lockedTexture.height * mapScale) / 2, lockedTexture.width * mapScale, lockedTexture.height * mapScale), lockedTexture);
                }
                else
                {
                    target = null;
                }
            }
            else
            {
                target = null;
            }
        }
    }

    void LocateTarget()
    {
        if (!target)
        {
            // Searches only while nothing is locked, limits the ray to lockDistance, and takes the
            // first tag in enemyTags that matches.
            if (Physics.Raycast(Head.transform.position, Head.transform.forward, out hit, lockDistance))
            {
                foreach (string tag in enemyTags)
                {
                    if (hit.transform.tag == tag)
                    {
                        target = hit.transform.gameObject;
                        Debug.Log("Target Name: " + target.name);
                        break;
                    }
                }
            }
        }

        // The acquisition ray has already run this frame, so a target still under the crosshair is
        // locked again next frame.
        if (Input.GetMouseButtonDown(1))
        {
            target = null;
        }
    }

    void MovableEffect()
    {
        if (MovableModel)
        {
            if (sliderDis > 0)
            {
                // Restarts the slider window and sets the slide to sliderDis backwards along the
                // weapon's local z.
                initSliderSpeed = 0.2f;
                reloadOffset = new Vector3(0, 0, -sliderDis);
                reloadOffsetWorld = transform.TransformDirection(reloadOffset);
                newPosMovable = MovableModel.transform.position + reloadOffsetWorld;
            }
            if (sliderTorque > 0)
            {
                currentTorque = sliderTorque;
            }
        }
    }

    void RecoilRecovery()
    {
        if (initRecoilSpeed < recoilSpeed)
        {
            // Computes a raised camera direction only while the recoil timer is below recoilSpeed.
            newDirCam = Head.transform.forward + new Vector3(0, recoilVertical / 2, 0);
            initRecoilSpeed += Time.deltaTime;
        }
    }
}
