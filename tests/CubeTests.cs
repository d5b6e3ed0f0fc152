using UnityEngine;
using Xunit;
using static Scene;

public class CubeTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test starts from the cleared
    /// Engine.objects that NewCamera leaves.
    /// </summary>
    readonly GameController controller = NewCamera();

    [Fact]
    public void TimerCountsDownThenFallsLeavesTheLevelAndIsDestroyed()
    {
        // other is added at count 0 and the timer at count 1, so their real codes are b0 and tm1.
        var other = NewCube(controller, "b");
        var timer = NewCube(controller, "tm");
        timer.introAnimationWaiting = false;
        timer.cubeInfo.isTimer = true;
        timer.cubeInfo.timeRemain = 3;
        timer.lifeTimeObject = new GameObject("lifeTime");
        var text = timer.lifeTimeObject.AddComponent<TextMesh>();

        // Two frames: the first runs Start. With timeRemain 3, the text should read 3 after 0.2 s,
        // 2 after 1.2 s and 1 after 2.2 s, and the timer should have run out by 3.3 s.
        Play(0.2f);
        Assert.Equal("3", text.text);
        Play(1);
        Assert.Equal("2", text.text);
        Play(1);
        Assert.Equal("1", text.text);
        Assert.False(timer.falling);

        Play(1.1f);
        Assert.False(timer.lifeTimeObject.activeSelf);
        Assert.True(timer.falling);
        // Only tm1 is expected to leave the list, so b0 stays; clearCubeFromObjects removes every
        // cube sharing the real code it is given.
        Assert.Equal(new[] { other }, controller.objects);
        Play(0.8f);
        // Live goes false only at the end of the frame in which Destroy is called, so the timer is
        // expected to be destroyed between 0.8 s and 1.2 s after it starts falling.
        Assert.True(Live(timer));
        Play(0.4f);
        Assert.False(Live(timer));
        Assert.True(Live(other));
    }

    [Fact]
    public void BreakCubeTakesHealthThenKillsAndFadesOut()
    {
        var cube = NewCube(controller, "d", health: 2);
        // One frame, so that Start runs before the first break.
        Play(0.1f);

        cube.breakCube(1);
        Play(0.5f);
        Assert.Equal(1, cube.cubeInfo.health);
        Assert.False(cube.isDied);
        Assert.True(Live(cube));

        cube.breakCube(1);
        Assert.True(cube.isDied);
        Assert.True(cube.falling);
        Assert.Equal(0, cube.cubeInfo.health);
        // The stub's Shader.Find returns a shader with whatever name it is asked for, so this
        // checks only the name requested.
        Assert.Equal("Transparent/Diffuse", cube.GetComponent<MeshRenderer>().material.shader.name);
        Play(0.5f);
        Assert.True(cube.transform.position.y < 0);
        Play(0.7f);
        Assert.False(Live(cube));
    }

    [Fact]
    public void LockAnimationPlaysAndStopsWhenTheLockCubeDies()
    {
        var cube = NewCube(controller, "l");
        // The particle's object starts inactive, so the later check shows that playLockAnimation
        // is what activates it.
        cube.playerLockParticle.gameObject.SetActive(false);
        Play(0.1f);

        cube.playLockAnimation();
        Assert.True(cube.playerLockParticle.isPlaying);
        Assert.True(cube.playerLockParticle.gameObject.activeSelf);

        cube.breakCube(1);
        Assert.False(cube.playerLockParticle.isPlaying);
        Assert.False(cube.playerLockParticle.gameObject.activeSelf);
    }

    [Fact]
    public void KillPlayerRisesShrinksThenLandsOnKillPositionAndShowsGameOver()
    {
        var cube = NewCube(controller, "p");
        cube.killPosition = new Vector3(2, 0, -1);
        Play(0.1f);

        cube.killPlayer();
        Assert.True(controller.olumYukariSound.isPlaying);
        Assert.True(cube.killParticle.isPlaying);
        Play(0.1f);
        Assert.True(cube.transform.position.y > 0.5f);
        Assert.InRange(cube.transform.localScale.x, 0.2f, 0.99f);
        Assert.False(controller.olumAsagiSound.isPlaying);

        // Plays at most 100 frames (10 s), waiting for the down sound, so the test cannot hang if
        // that sound never starts.
        for (int frame = 0; frame < 100 && !controller.olumAsagiSound.isPlaying; frame++) Play(0.1f);
        Assert.InRange(cube.transform.position.y, 4.5f, 5.5f);
        Assert.InRange(cube.transform.localScale.x, 0.2f, 0.21f);
        Assert.Equal(0f, cube.GetComponent<MeshRenderer>().material.color.a);
        Assert.False(controller.gameOver.activeSelf);

        Play(1);
        Assert.False(cube.killing);
        Assert.True(Vector3.Distance(cube.killPosition, cube.transform.position) < 0.05f);
        Assert.True(controller.gameOver.activeSelf);
    }

    [Fact]
    public void HideFadesOutInPlaceActivateShowsAndArrowToggles()
    {
        var hidden = NewCube(controller, "b");
        hidden.transform.position = new Vector3(1, 2, 3);
        Play(0.1f);
        hidden.hideCude();
        Play(0.5f);
        Assert.Equal(new Vector3(1, 2, 3), hidden.transform.position);
        Assert.True(Live(hidden));
        Play(0.6f);
        Assert.False(Live(hidden));

        var born = NewCube(controller, "b");
        // Starts inactive, so the check after activate shows that activate turned it on.
        born.gameObject.SetActive(false);
        born.activate();
        Assert.True(born.gameObject.activeSelf);
        Assert.True(born.bornParticle.isPlaying);

        born.tutorialArrow = new GameObject("arrow");
        born.hideArrow();
        Assert.False(born.tutorialArrow.activeSelf);
        born.showArrow();
        Assert.True(born.tutorialArrow.activeSelf);
    }

    [Fact]
    public void DoubleCubeMaterialChangesToTheLoadedOneWithParticleOnlyAboveHealthOne()
    {
        var single = NewCube(controller, "d");
        var twice = NewCube(controller, "d", health: 2);

        // The stub's Resources.Load returns null unless a file of that name lies under Resources
        // beside the test program, so the material name check needs an Untitled-1 file there.
        single.changeDoubleCubeMaterial();
        twice.changeDoubleCubeMaterial();

        Assert.False(single.doubleCubeChangeParticle.isPlaying);
        Assert.True(twice.doubleCubeChangeParticle.isPlaying);
        Assert.Equal("Untitled-1", twice.GetComponent<Renderer>().material.name);
    }

    [Fact]
    public void StartLoadsTheAudioClipOnlyForSoundingCodes()
    {
        // cubes[..6] takes the first six codes, which are expected to load their clip; p, the
        // seventh, is expected to leave it unloaded.
        var codes = new[] { "t", "b", "d", "rm", "n", "l", "p" };
        var cubes = System.Array.ConvertAll(codes, code => NewCube(controller, code));

        Play(0.1f);

        Assert.All(cubes[..6], cube => Assert.Equal(AudioDataLoadState.Loaded, cube.cubeAudio.clip.loadState));
        Assert.Equal(AudioDataLoadState.Unloaded, cubes[6].GetComponent<AudioSource>().clip.loadState);
    }
}
