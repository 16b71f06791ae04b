// Plays Unity's part: builds in code what the two scenes would hold, with the values that the inspector would
// set, runs their frames through the stand-in's Engine.Frame and plays the player's taps and touches. The
// stand-in writes what is drawn, opened and played; "> " lines tell what the screen and PlayerPrefs show.
using System;
using System.Linq;
using UnityEngine;

// Main menu scene: the menu, and the level selection with a button pair for each of levels 2 to 8.
var menu = new GameObject("Canvas").AddComponent<Mainmenu>();
menu.menuObject = new GameObject("Menu");
menu.levelSelection = new GameObject("LevelSelection");
var selection = menu.levelSelection.AddComponent<MissionSelection_Script>();
// Range(2, 7) yields 2 to 8, so index i holds the button of level i + 2, and Level3 sits at index
// 1.
selection.UnLockedButton = Enumerable.Range(2, 7).Select(n => new GameObject("Level" + n)).ToArray();
selection.LockedButton = Enumerable.Range(2, 7).Select(n => new GameObject("Level" + n + " locked")).ToArray();
void Menu(string step)
{
    var open = selection.UnLockedButton.Where(b => b.activeSelf).Select(b => b.name);
    var shown = menu.menuObject.activeSelf ? "menu shown" : "level selection shown, unlocked: [" + string.Join(", ", open) + "]";
    Console.WriteLine($"> {step}: {shown}; Level3 = {PlayerPrefs.GetInt("Level3")}");
}

// Engine.Frame runs Start only on active objects. MenuTests shows the menu's Start hiding the
// level panel first, so the selection's Start waits for a frame after Play.
Engine.Frame(0.02f);
Menu("Start");
menu.Play();
Engine.Frame(0.02f);
Menu("Play");
// MenuTests expects a level saved while the selection is open to show its button on the next
// frame, not at once.
PlayerPrefs.SetInt("Level3", 1);
Engine.Frame(0.02f);
Menu("Level 3 won");
menu.MoreGames();
menu.ShareGames();
menu.Back();
Menu("Back");
menu.Play();
Engine.Frame(0.02f);
Menu("Play");
// MenuTests expects button n to store n - 1 as SelectLevel and load CarSelection.
// Application.LoadLevel here drops every object made so far, so the race scene below starts empty.
selection.Level_Selection3();
Console.WriteLine($"> Level 3: SelectLevel = {PlayerPrefs.GetInt("SelectLevel")}, scene {Application.loadedLevelName}");

// Race scene, as CarSelection leaves it: car 1 selected, a rifle and a missile launcher on it, a rival ahead.
PlayerPrefs.SetInt("SelectedCar", 1);
new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
var cars = Enumerable.Range(0, 3).Select(i => new GameObject("Car" + i)).ToArray();
foreach (var car in cars)
{
    car.AddComponent<CarControllerV2>();
}
cars[1].tag = "Player";
new GameObject("CarStart").AddComponent<CarStart>().car = cars;
for (int i = 1; i <= 3; i++)
{
    new GameObject("CheckPoint" + i) { tag = "checkPoints" }.transform.position = new Vector3(0, 0, 100 * i);
}
new GameObject("RaceController").AddComponent<carsController_Script>();
var rival = new GameObject("Rival") { tag = "Enemy" };
rival.transform.position = new Vector3(0, 0, 40);
// A ray from the origin along +z enters this sphere at z 38, which is 40 minus the radius 2.
rival.AddComponent<SphereCollider>().radius = 2;
rival.AddComponent<Rigidbody>();
var health = rival.AddComponent<Health>();
// Fits one weapon to the player's car with the settings both share: 20 damage, target lock on, and
// Enemy-tagged objects as targets. Transforms keep world positions only, so each Head stays at the
// origin.
Weapon Mount(string name, Weapon.WeaponType type, Weapon.AmmoType ammo, GameObject prefab, float buttonX)
{
    var weapon = new GameObject(name).AddComponent<Weapon>();
    weapon.transform.parent = cars[1].transform;
    weapon.weaponType = type;
    weapon.ammoType = ammo;
    weapon.Damage = 20;
    weapon.BulletPrefab = prefab;
    weapon.Head = new GameObject(name + " head");
    weapon.fireGui = new GameObject(name + " button").AddComponent<GUITexture>();
    // A 150-pixel square button: x 0 for the rifle and 874 for the launcher, whose right edge 874
    // + 150 meets the 1024-pixel screen edge.
    weapon.fireGui.pixelInset = new Rect(buttonX, 0, 150, 150);
    weapon.ShootingSounds = new[] { new AudioClip { name = name + " shot" } };
    weapon.lockTarget = true;
    weapon.lockedTexture = new Texture2D(64, 64) { name = "lock marker" };
    weapon.enemyTags = new[] { "Enemy" };
    return weapon;
}
var bullet = new GameObject("Bullet");
bullet.AddComponent<GenericBullet>();
var rifle = Mount("Rifle", Weapon.WeaponType.Rifle, Weapon.AmmoType.Raycast, bullet, 0);
rifle.MuzzleFlashPrefab = new GameObject("MuzzleFlash");
var missile = new GameObject("Missile") { tag = "Missile" };
missile.AddComponent<Rigidbody>();
missile.AddComponent<Explosive>();
missile.AddComponent<MissileGuidance>();
Mount("Launcher", Weapon.WeaponType.MissileLauncher, Weapon.AmmoType.Projectile, missile, 874);
void Race(string step)
{
    Engine.Frame(0.1f);
    Console.WriteLine($"> {step}: rival health {health.health}, PlayerPosition = {PlayerPrefs.GetInt("PlayerPosition")}");
}

// Frame never clears Input.touches, so this touch at (75, 75), inside the rifle's 0 to 150 button,
// stays held through every Race step until the touches are replaced.
Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(75, 75) } };
Race("Rifle held, nobody has passed a checkpoint");
carsController_Script.player_checkPoint = 1;
carsController_Script.enemy1_checkPoint = 3;
carsController_Script.enemy2_checkPoint = 2;
Race("Rifle held, two rivals ahead");
// RaceHudTests counts a lap as 1200 on top of the checkpoint value, so the player's 1201 passes
// both rivals.
carsController_Script.player_lapCount = 1;
Race("Rifle held, the player's first lap done");
// Facing -z, against the checkpoints, brings up the Wrong Way label in RaceHudTests.
cars[1].transform.rotation = Quaternion.Euler(0, 180, 0);
Race("Rifle held, the player's car turned round");
cars[1].transform.rotation = Quaternion.identity;
Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(950, 75) } };
Race("Launcher tapped");
// The search follows creation order, so index 0 is the active, tagged Missile prefab itself and
// index 1 is the first missile launched.
var launched = GameObject.FindGameObjectsWithTag("Missile")[1];
Console.WriteLine($"> Missile: speed {launched.GetComponent<Rigidbody>().velocity.z}, damage {launched.GetComponent<Explosive>().damage}, guided at {launched.GetComponent<MissileGuidance>().target.name}");
