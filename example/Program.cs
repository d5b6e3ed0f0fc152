// The start: builds in code what a scene would hold, then plays it frame by frame through the engine
// stand-in, doing at set times what the game's other scripts would.
using System;
using CompleteProject;
using UnityEngine;
using UnityEngine.Purchasing;

// Builds in code a scene with a main camera and its GameController (two sounds, a hidden game-over
// object, a price text and an ads object), puts a price in the stub store's catalog and adds
// CubescIAP. It then makes three cubes through NewCube: a timer of 3 seconds with a text, a cube
// of health 2 with a sound, and a player with a kill position. Fifty frames of 0.1 s follow, with
// the double cube broken at frames 5 and 10, the player killed at 20 and a purchase at 45, and the
// changes in the timer's text and in the cube count printed as they happen.
var camera = new GameObject("Main Camera") { tag = "MainCamera" };
camera.AddComponent<Camera>();
var game = camera.AddComponent<GameController>();
game.olumYukariSound = camera.AddComponent<AudioSource>();
game.olumAsagiSound = camera.AddComponent<AudioSource>();
game.gameOver = new GameObject("Game Over");
game.gameOver.SetActive(false);
game.priceText = new GameObject("Price").AddComponent<TextMesh>();
game.ads = new GameObject("Ads");
// Store.prices is the stub's catalog: UnityPurchasing.Initialize offers only products whose id it
// holds, so this entry must exist before initialization runs.
Store.prices[CubescIAP.kProductIDNonConsumable] = "$0.99";
var store = camera.AddComponent<CubescIAP>();

var timer = NewCube("tm", 1);
timer.introAnimationWaiting = false;
timer.cubeInfo.isTimer = true;
timer.cubeInfo.timeRemain = timer.cubeInfo.totalTime = 3;
timer.lifeTimeObject = new GameObject("Life Time");
var timerText = timer.lifeTimeObject.AddComponent<TextMesh>();
var doubleCube = NewCube("d", 2);
doubleCube.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
var player = NewCube("p", 1);
player.killPosition = new Vector3(0, -1, 0);

string shownText = null;
// Count is never negative, so starting at -1 makes the first frame print the count.
int cubeCount = -1;
for (int frame = 1; frame <= 50; frame++)
{
    if (frame == 5 || frame == 10) doubleCube.breakCube(1);
    if (frame == 20) player.killPlayer();
    // Store.paid stays false in this program, so the stub store declines any purchase this starts.
    if (frame == 45) store.BuyRemoveAds();
    Engine.Frame(0.1f);
    if (frame == 1) Console.WriteLine("Price on priceText: " + game.priceText.text);
    // The assignment inside the string updates shownText, so each new text prints once; frame 12
    // prints as 1.2s, because each frame is 0.1 s.
    if (timerText.gameObject.activeSelf && timerText.text != shownText) Console.WriteLine($"{frame / 10f:0.0}s timer shows {shownText = timerText.text}");
    if (game.objects.Count != cubeCount) Console.WriteLine($"{frame / 10f:0.0}s camera's objects hold {cubeCount = game.objects.Count} cubes");
}
Console.WriteLine($"gameOver shown: {game.gameOver.activeSelf}; ads shown: {game.ads.activeSelf}");

// The real code is the code plus "1", giving tm1, d1 and p1, which stay distinct because the three
// codes differ.
Cube NewCube(string code, int health)
{
    var cubeObject = new GameObject(code);
    cubeObject.AddComponent<MeshRenderer>();
    var cube = cubeObject.AddComponent<Cube>();
    cube.cubeInfo = new CubeInfo { cubeCode = code, cubeRealCode = code + "1", health = health };
    cube.bornParticle = new GameObject("Born").AddComponent<ParticleSystem>();
    cube.killParticle = new GameObject("Kill").AddComponent<ParticleSystem>();
    game.objects.Add(cube);
    return cube;
}
