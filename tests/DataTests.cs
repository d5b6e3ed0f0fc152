/*
 * Checks that the level and language JSON decode field by field through JsonUtility, which
 * Newtonsoft does in the stub. The assembly attribute turns off parallel runs for every test class
 * in the assembly.
 */
using Xunit;
using UnityEngine;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
    [Fact]
    public void LevelJsonGivesBackEveryValue()
    {
        var level = JsonUtility.FromJson<LevelDO>(@"{""levelNumber"": 7, ""level"": [{""row"": [""p"", ""tm""]}, {}],
            ""width"": 2, ""height"": 2, ""rotationY"": 45.5, ""position"": {""x"": 1, ""y"": -2, ""z"": 3.5},
            ""dieCount"": 4, ""finishCount"": 1}");

        Assert.Equal(7, level.levelNumber);
        Assert.Equal(new[] { "p", "tm" }, level.level[0].row);
        // Row must give back the very array held in row when that field is set.
        Assert.Same(level.level[0].row, level.level[0].Row);
        // The second entry has no row, and Row is expected to give an empty array rather than
        // null.
        Assert.Empty(level.level[1].Row);
        // Tuples compare element by element, so one assertion checks all three values.
        Assert.Equal((2, 2, 45.5f), (level.width, level.height, level.rotationY));
        Assert.Equal((1f, -2f, 3.5f), (level.position.x, level.position.y, level.position.z));
        Assert.Equal((4, 1), (level.dieCount, level.finishCount));
    }

    [Fact]
    public void LanguageJsonGivesBackEveryValue()
    {
        var language = JsonUtility.FromJson<LanguageDO>(@"{""introduction"": [""Hello"", ""Break the cubes""],
            ""tutorial"": ""Tap a cube"", ""gameover"": ""Game over"", ""play"": ""Play"", ""pause"": ""Pause""}");

        Assert.Equal(new[] { "Hello", "Break the cubes" }, language.introduction);
        Assert.Equal(("Tap a cube", "Game over", "Play", "Pause"), (language.tutorial, language.gameover, language.play, language.pause));
    }
}
