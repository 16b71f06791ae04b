/*
 * Tests a weapon component, plus the race scene's car selection, by building each scene in code
 * and stepping frames. The constructor places a main camera, a weapon at the origin whose
 * unparented Head keeps the default +z facing, and a rival 10 units ahead with a sphere collider,
 * Health and Rigidbody. Each test sets weapon fields, drives Input.touches or the mouse flags,
 * then calls Frame or Fire directly. Results are read from the rival's health and velocity, from
 * objects found by tag, from the static Weapon.fireOccur, and from console lines such as the
 * DrawTexture call that Marker parses.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The race scene's car start and a weapon at the origin (its Head facing +z) with a rival ahead tagged Enemy.
public class WeaponTests : SceneTest
{
    readonly Weapon weapon;
    readonly GameObject rival;

    public WeaponTests()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        weapon = new GameObject("Weapon").AddComponent<Weapon>();
        weapon.Head = new GameObject("Head");
        // The inset spans x 0 to 100, so Press at x = 50 lands on the button and at x = 500 misses
        // it.
        weapon.fireGui = new GameObject("FireButton").AddComponent<GUITexture>();
        weapon.fireGui.pixelInset = new Rect(0, 0, 100, 100);
        weapon.ShootingSounds = new AudioClip[0];
        weapon.enemyTags = new[] { "Enemy" };
        rival = new GameObject("Rival") { tag = "Enemy" };
        rival.transform.position = new Vector3(0, 0, 10);
        rival.AddComponent<SphereCollider>();
        // The damage assertions assume Health starts the rival at 100.
        rival.AddComponent<Health>();
        rival.AddComponent<Rigidbody>();
    }

    int RivalHealth => rival.GetComponent<Health>().health;

    static void Press(TouchPhase phase, float x)
    {
        // Replaces every touch with one touch at y = 50, inside the button's inset height.
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, 50) } };
    }

    void LockOn()
    {
        weapon.lockTarget = true;
        weapon.lockDistance = 400;
        weapon.lockedTexture = new Texture2D(100, 100) { name = "Locked" };
    }

    // The width of the lock marker drawn in a frame, or null.
    static float? Marker(string[] lines)
    {
        var line = lines.SingleOrDefault(l => l.StartsWith("DrawTexture"));
        // The third comma-separated field of the DrawTexture line is the width, parsed with the
        // invariant culture so the decimal point reads the same on every machine.
        return line == null ? null : float.Parse(line.Split(", ")[2], CultureInfo.InvariantCulture);
    }

    [Fact]
    public void OnlyTheSelectedCarIsShownAndControllable()
    {
        // Index 1 selects the middle car, so only cars[1] should stay active and controllable.
        PlayerPrefs.SetInt("SelectedCar", 1);
        var cars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cars[i] = new GameObject("Car" + i);
            cars[i].AddComponent<CarControllerV2>();
        }
        new GameObject("CarStart").AddComponent<CarStart>().car = cars;
        Frame();
        Assert.Equal(new[] { false, true, false }, cars.Select(c => c.activeSelf));
        Assert.Equal(new[] { false, true, false }, cars.Select(c => c.GetComponent<CarControllerV2>().canControl));
    }

    [Fact]
    public void ATouchOnTheFireButtonFiresAtMostOncePerFireRate()
    {
        weapon.Damage = 10;
        weapon.FireRate = 0.05f;
        Press(TouchPhase.Stationary, 50);
        Frame(0.02f);
        Assert.Equal(90, RivalHealth);
        Assert.True(Weapon.fireOccur);
        // Only 0.04 s have passed since the first shot, under the 0.05 FireRate, so health stays
        // at 90.
        Frame(0.02f);
        Assert.Equal(90, RivalHealth);
        // x = 500 is off the button, so even after 0.1 s there is no shot and fireOccur clears.
        Press(TouchPhase.Stationary, 500);
        Frame(0.1f);
        Assert.Equal(90, RivalHealth);
        Assert.False(Weapon.fireOccur);
        Press(TouchPhase.Stationary, 50);
        Frame(0.1f);
        Assert.Equal(80, RivalHealth);
        Assert.True(Weapon.fireOccur);
        // An Ended touch no longer counts as holding the button.
        Press(TouchPhase.Ended, 50);
        Frame(0.1f);
        Assert.Equal(80, RivalHealth);
        Assert.False(Weapon.fireOccur);
    }

    [Theory]
    [InlineData(Weapon.WeaponType.Rifle, 1)]
    [InlineData(Weapon.WeaponType.Shotgun, 10)]
    public void ARaycastShotDamagesAndPushesTheColliderAheadAndSpawnsABulletEachPellet(Weapon.WeaponType type, int pellets)
    {
        weapon.weaponType = type;
        weapon.Damage = 5;
        weapon.Force = 10;
        // The weapon now faces +x while Head still faces +z, so the rival at +z is hit along
        // Head's line while the push asserted below lies along the weapon's +x.
        weapon.transform.rotation = Quaternion.Euler(0, 90, 0);
        weapon.BulletPrefab = new GameObject("Bullet") { tag = "Bullet" };
        weapon.BulletPrefab.AddComponent<GenericBullet>();
        weapon.BulletSpawnPoint = new GameObject("Spawn");
        weapon.BulletSpawnPoint.transform.position = new Vector3(0, 1, 2);
        Frame();
        weapon.Fire();
        Assert.Equal(100 - 5 * pellets, RivalHealth);
        var push = rival.GetComponent<Rigidbody>().velocity;
        // With Frame's 0.02 s step a Rifle gives 1 × 10 × 0.02 = 0.2, and the Shotgun's 10 pellets
        // give 2.0.
        Assert.Equal(pellets * 10 * Time.deltaTime, push.x, 4);
        Assert.Equal(0, push.z, 4);
        // Skip(1) leaves out one match, since the prefab object itself carries the Bullet tag.
        var bullets = GameObject.FindGameObjectsWithTag("Bullet").Skip(1).ToArray();
        Assert.Equal(pellets, bullets.Length);
        Assert.All(bullets, bullet =>
        {
            Assert.Equal(weapon.transform, bullet.transform.parent);
            // Each bullet sits at the spawn point's z = 2, parented to the weapon.
            Assert.Equal(2, bullet.transform.position.z);
            Assert.Equal(rival.transform, bullet.GetComponent<GenericBullet>().target.transform);
        });
    }

    [Fact]
    public void AProjectileShotLaunchesTheProjectileAndHandsOnTheWeaponsSettings()
    {
        weapon.weaponType = Weapon.WeaponType.MissileLauncher;
        weapon.ammoType = Weapon.AmmoType.Projectile;
        weapon.Damage = 40;
        weapon.Force = 7;
        weapon.launchForce = 50;
        weapon.lockTarget = true;
        weapon.lockDistance = 300;
        weapon.transform.rotation = Quaternion.Euler(0, 90, 0);
        weapon.BulletPrefab = new GameObject("Missile") { tag = "Missile" };
        weapon.BulletPrefab.AddComponent<Rigidbody>();
        weapon.BulletPrefab.AddComponent<Explosive>();
        weapon.BulletPrefab.AddComponent<MissileGuidance>();
        Frame();
        weapon.Fire();
        // Index 1 passes over the tagged prefab to reach the launched copy.
        var missile = GameObject.FindGameObjectsWithTag("Missile")[1];
        // The launch speed of 50 lies along the weapon's +x facing.
        Assert.Equal(50, missile.GetComponent<Rigidbody>().velocity.x, 4);
        Assert.Equal(40, missile.GetComponent<Explosive>().damage);
        Assert.Equal(7, missile.GetComponent<Explosive>().force);
        var guidance = missile.GetComponent<MissileGuidance>();
        Assert.Equal(rival, guidance.target);
        Assert.Equal(weapon.transform, guidance.owner);
        Assert.Equal(weapon.enemyTags, guidance.enemyTags);
        Assert.True(guidance.lockTarget);
        Assert.Equal(300, guidance.lockDistance);
    }

    [Fact]
    public void AShotFlashesSoundsAndSpinsTheSlideToRest()
    {
        weapon.MuzzleFlashPrefab = new GameObject("Flash") { tag = "Flash" };
        weapon.ShootingSounds = new[] { new AudioClip { name = "Bang" } };
        weapon.MovableModel = new GameObject("Slide");
        weapon.MovableModel.transform.parent = weapon.transform;
        weapon.sliderTorque = 30;
        Frame();
        weapon.Fire();
        Assert.Equal(weapon.transform, GameObject.FindGameObjectsWithTag("Flash")[1].transform.parent);
        Assert.Contains("PlayOneShot: Bang", console.ToString());
        Frame();
        // One frame after the shot, the slide's z rotation matches a 30-degree turn, the value of
        // sliderTorque.
        Assert.Equal(Quaternion.Euler(0, 0, 30).z, weapon.MovableModel.transform.rotation.z, 4);
        for (int i = 0; i < 300; i++)
        {
            Frame();
        }
        // After 300 more frames the slide should have stopped, so one further frame leaves z
        // unchanged.
        var rest = weapon.MovableModel.transform.rotation;
        Frame();
        Assert.Equal(rest.z, weapon.MovableModel.transform.rotation.z, 4);
    }

    [Theory]
    [InlineData(Weapon.WeaponType.Rifle, 0.5f)]
    [InlineData(Weapon.WeaponType.Pistol, 0f)]
    public void AnAutomaticWeaponsSpreadGrowsToItsLimitUntilTheButtonIsReleased(Weapon.WeaponType type, float spread)
    {
        weapon.weaponType = type;
        Frame(0.1f);
        weapon.Fire();
        // A single Fire call already puts the Rifle's disperse at 0.5, while the Pistol stays at
        // 0.
        Assert.Equal(spread, weapon.disperse);
        // Releasing the left button resets disperse on the next frame.
        Input.mouseButtonUp[0] = true;
        Frame();
        Assert.Equal(0, weapon.disperse);
    }

    [Fact]
    public void TheLockMarkerShrinksWithDistanceAndIsDroppedBehindOrOnTheRightButton()
    {
        LockOn();
        rival.transform.position = new Vector3(0, 0, 200);
        // The 100-wide marker is drawn 32.5 wide at 200 units and 10 wide at 500.
        Assert.Equal(32.5f, Marker(Frame()).Value, 3);
        rival.transform.position = new Vector3(0, 0, 500);
        Assert.Equal(10f, Marker(Frame()).Value, 3);
        // A rival behind Head draws no marker.
        rival.transform.position = new Vector3(0, 0, -10);
        Assert.Null(Marker(Frame()));
        rival.transform.position = new Vector3(0, 0, 200);
        // The right button drops the marker for that frame, and the next frame draws it again.
        Input.mouseButtonDown[1] = true;
        Assert.Null(Marker(Frame()));
        Assert.NotNull(Marker(Frame()));
    }

    [Fact]
    public void OnlyAnEnemyThatIsTheFirstColliderWithinLockDistanceIsLocked()
    {
        LockOn();
        var wall = new GameObject("Wall");
        wall.AddComponent<SphereCollider>();
        // The wall at z = 5 is the first collider hit before the rival at z = 10, so nothing
        // locks.
        wall.transform.position = new Vector3(0, 0, 5);
        Assert.Null(Marker(Frame()));
        wall.SetActive(false);
        // With the wall disabled, 450 is beyond the lockDistance of 400, while 350 is within it.
        rival.transform.position = new Vector3(0, 0, 450);
        Assert.Null(Marker(Frame()));
        rival.transform.position = new Vector3(0, 0, 350);
        Assert.NotNull(Marker(Frame()));
    }
}
