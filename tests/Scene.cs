/*
 * Builds test scenes. NewCamera clears the engine's object list and makes the camera and
 * controller with its parts, NewCube adds a cube with its renderer, sound and four particles to
 * the controller's list, Play steps whole frames of 0.1 s, and Live reports whether a cube's
 * GameObject is still in the engine.
 */
using UnityEngine;

/// <summary>
/// Builds in code what a scene would hold: the main camera and cubes with their parts.
/// </summary>
static class Scene
{
    public static GameController NewCamera()
    {
        // Clears the static object list so that objects from earlier tests get no more frames.
        Engine.objects.Clear();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var controller = camera.AddComponent<GameController>();
        controller.olumYukariSound = new GameObject("up").AddComponent<AudioSource>();
        controller.olumAsagiSound = new GameObject("down").AddComponent<AudioSource>();
        controller.gameOver = new GameObject("gameOver");
        controller.gameOver.SetActive(false);
        controller.priceText = new GameObject("price").AddComponent<TextMesh>();
        controller.ads = new GameObject("ads");
        return controller;
    }

    public static Cube NewCube(GameController controller, string code, int health = 1)
    {
        var cubeObject = new GameObject(code);
        cubeObject.AddComponent<MeshRenderer>();
        cubeObject.AddComponent<AudioSource>().clip = new AudioClip();
        var cube = cubeObject.AddComponent<Cube>();
        // The real code is the code plus the list count before adding, so two b cubes get b0 and
        // b1 and are removed from the list separately.
        cube.cubeInfo = new CubeInfo { cubeCode = code, cubeRealCode = code + controller.objects.Count, health = health };
        cube.bornParticle = NewParticle();
        cube.killParticle = NewParticle();
        cube.doubleCubeChangeParticle = NewParticle();
        cube.playerLockParticle = NewParticle();
        controller.objects.Add(cube);
        return cube;
    }

    static ParticleSystem NewParticle() => new GameObject("particle").AddComponent<ParticleSystem>();

    public static void Play(float seconds)
    {
        // Rounding turns seconds into whole frames, for example 1.1 into 11, so that float error
        // cannot add or drop a frame.
        for (int frame = 0; frame < System.Math.Round(seconds / 0.1f); frame++)
        {
            Engine.Frame(0.1f);
        }
    }

    /// <summary>
    /// True until the end of the frame in which the object was destroyed.
    /// </summary>
    public static bool Live(Cube cube) => Engine.objects.Contains(cube.gameObject);
}
