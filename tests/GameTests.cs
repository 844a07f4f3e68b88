/*
 * Plays the game end to end through Play's command strings, one player action per test. Each test
 * starts from the freshly loaded menu and sends presses, keys, clicks, touches, rotations,
 * platform switches and frame advances. It then checks the PersistentVals statics, the host's
 * drawn buttons, saved prefs, the loaded level, the time scale and the grid's blocks. Play's
 * constructor resets that shared state and the assembly disables parallel tests, so the steps
 * inside a test run strictly in the order written.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// What a player does in the menu, the game, the pause menu and the tutorial, one test each.
/// </summary>
public class GameTests : Play {
    [Fact]
    public void MenuColumnCountLocksOrientation() {
        // Choosing three columns locks portrait and turns its button green, and the first drawn
        // control is expected to be "play".
        Run("press 3", "frames 1");
        Assert.True(PersistentVals.lockPortrait);
        Assert.Equal(Color.green, Drawn("3"));
        Assert.Equal("play", Host.drawn[0].label);
        // Choosing six moves the lock from portrait to landscape and greys the earlier choice. The
        // first drawn control becomes "Easy", so the drawn controls depend on the column count.
        Run("press 6", "frames 1");
        Assert.Equal(6, PersistentVals.numCols);
        Assert.True(PersistentVals.lockLandscape && !PersistentVals.lockPortrait);
        Assert.Equal(Color.green, Drawn("6"));
        Assert.Equal(Color.grey, Drawn("3"));
        Assert.Equal("Easy", Host.drawn[0].label);
    }

    [Fact]
    public void MenuDifficulty() {
        // Hard stores difficulty 3 and turns green, while Medium turns grey.
        Run("press Hard", "frames 1");
        Assert.Equal(3, PersistentVals.difficulty);
        Assert.Equal(Color.green, Drawn("Hard"));
        Assert.Equal(Color.grey, Drawn("Medium"));
    }

    [Fact]
    public void PlayWaitsForTheScreenToTurn() {
        // Play rotates the device to portrait, so seven columns keep level 0 loaded and show a
        // tilted RotateIcon. The level loads only after turning to LandscapeLeft and two more
        // frames.
        Run("press 7", "press play", "frames 10");
        Assert.Equal(0, Application.loadedLevel);
        GameObject icon = Find("RotateIcon");
        Assert.True(icon.activeInHierarchy);
        Assert.NotEqual(0, icon.transform.rotation.eulerAngles.z);
        Run("rotate LandscapeLeft", "frames 2");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(7, Grid.GetNumColumns());
    }

    [Fact]
    public void MenuTutorial() {
        // The tutorial ignores the chosen seven columns and loads level 1 with four columns,
        // locked to portrait, with TapStep shown.
        Run("press 7", "press Tutorial", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(PersistentVals.tutorial && PersistentVals.lockPortrait);
        Assert.Equal(4, Grid.GetNumColumns());
        Assert.True(Find("TapStep").activeInHierarchy);
    }

    [Fact]
    public void GameStarts() {
        // Seeding HighScore4 with 7 checks that the high score text comes from the pref for the
        // chosen column count.
        Host.prefs["HighScore4"] = 7;
        Run("press 4", "press play", "frames 5");
        Assert.Equal(4, Bottom.Length);
        Assert.Contains(Bottom, b => !b.IsBasicColor());
        Assert.All(Top, b => Assert.True(b.IsBasicColor() && b.falling));
        float y = Top[0].transform.position.y;
        Run("frames 60");
        Assert.All(Top, b => Assert.True(b.transform.position.y < y));
        // Four columns are expected to show three active grid lines, one between each pair of
        // columns.
        Assert.Equal(3, Host.objects.Count(o => o.name == "GridLine(Clone)" && o.activeInHierarchy));
        Assert.Equal("7", Grid.highScoreText.text);
        Assert.Equal("0", Grid.currentScoreText.text);
    }

    [Fact]
    public void PointerSwapsTheColumn() {
        // A click one frame after the level loads leaves column 0 unchanged, but the same click
        // ten frames later swaps it.
        Run("press play", "frames 1");
        Color first = Bottom[0].currentColor;
        Click(0);
        Assert.Equal(first, Bottom[0].currentColor);
        Run("frames 10");
        Click(0);
        Assert.NotEqual(first, Bottom[0].currentColor);
        Color second = Bottom[2].currentColor;
        Run("platform Android");
        // On Android the raw touch at x 300 is expected to fall in column 2 and swap it.
        Run("touch 300 100");
        Assert.NotEqual(second, Bottom[2].currentColor);
    }

    [Fact]
    public void KeyboardMovesOutlineAndSwaps() {
        // The first Right outlines column 0.
        Run("press play", "frames 10", "key Right");
        Assert.True(Bottom[0].GetComponent<Outline>().outline.activeSelf);
        // From column 0, Left wraps to column 3, Left goes to 2 and Right returns to 3, so the
        // outline ends on column 3 and leaves column 0.
        Run("key Left", "key Left", "key Right");
        Assert.True(Bottom[3].GetComponent<Outline>().outline.activeSelf);
        Assert.False(Bottom[0].GetComponent<Outline>().outline.activeSelf);
        Color bottom = Bottom[3].currentColor;
        Run("key Swap");
        Assert.NotEqual(bottom, Bottom[3].currentColor);
        Block heard = null;
        // Number key 2 swaps column index 1 directly, raises the swapped event with that column's
        // bottom block, and leaves the top block basic.
        Grid.swapped += b => heard = b;
        Color second = Bottom[1].currentColor;
        Run("key 2");
        Assert.NotEqual(second, Bottom[1].currentColor);
        Assert.True(Top[1].IsBasicColor() && heard == Bottom[1]);
        // After q the top row is back above y 4.9.
        Run("frames 30", "key q");
        Assert.True(Top[0].transform.position.y > 4.9f);
    }

    [Fact]
    public void LandingScoresOrEndsTheGame() {
        // Matching every column and landing scores 1 and saves it as HighScore4.
        Run("press play", "frames 10");
        MatchAll();
        Land(1);
        // All four blocks land in one frame; the frame guard counts them as one landing.
        Assert.True(Grid.playing);
        Assert.Equal("1", Grid.currentScoreText.text);
        Assert.Equal("1", Grid.highScoreText.text);
        Assert.Equal(1, Host.prefs["HighScore4"]);
        // After one point the top row's gravity scale is expected to be 0.65.
        Assert.Equal(0.65f, Top[0].GetComponent<Rigidbody2D>().gravityScale, 3);
        // The next row lands unmatched, which stops play, opens the pause menu and freezes time.
        Land(2);
        Assert.False(Grid.playing);
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseButtonAndSuspend() {
        // Pausing destroys the top row and the button texture shows "play". Resuming spawns a new
        // row above y 4.9 and restores the "pause" texture.
        Run("press play", "frames 10");
        ClickPause();
        Assert.All(Top, b => Assert.True(b == null));
        Assert.True(Find("PauseMenu").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("play", Find("PauseButton").GetComponent<GUITexture>().texture.name);
        ClickPause();
        Assert.True(Grid.playing);
        Assert.All(Top, b => Assert.True(b != null && b.transform.position.y > 4.9f));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("pause", Find("PauseButton").GetComponent<GUITexture>().texture.name);
        Run("suspend");
        Assert.True(Find("PauseButton").GetComponent<PauseController>().paused);
        Assert.Equal(0, Time.timeScale);
        // A second suspend does not resume the game: if it did, the following click would pause
        // again and leave time at 0.
        Run("suspend");
        ClickPause();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseMenuRetryAndMenu() {
        Run("press play", "frames 10");
        ClickPause();
        Grid before = Grid;
        // Clicking at (240, 480) in the pause menu reloads level 1 with a new grid, because the
        // old one compares to null. Clicking at (240, 320) returns to the menu scene.
        Run("click 240 480");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(before == null && Grid.playing);
        Assert.Equal(1, Time.timeScale);
        ClickPause();
        Run("click 240 320");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(Object.FindObjectOfType<MainMenuUI>());
    }

    [Fact]
    public void TutorialPromptsStopTimeUntilTheirInput() {
        // Each prompt freezes time until its own input arrives: a tap, then two Left presses, then
        // Swap, which also destroys SpaceStep.
        Run("press Tutorial", "frames 70");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("TapStepPrompt").activeInHierarchy);
        Click(0);
        Assert.Equal(1, Time.timeScale);
        Run("frames 20");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("ArrowStepPrompt").activeInHierarchy);
        Run("key Left", "key Left");
        Assert.Equal(1, Time.timeScale);
        Run("frames 30");
        Assert.True(Find("SpaceStepPrompt").activeInHierarchy);
        Run("key Swap");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("SpaceStep") == null);
        // If every bottom block already matches, clicking column 0 makes one differ, so the match
        // prompt has something to wait for. The loop runs at most 200 frames, until time stops.
        if (Bottom.All(b => b.IsBasicColor())) Click(0);
        for (int i = 0; i < 200 && Time.timeScale == 1; i++) Run("frames 1");
        Assert.True(Find("MatchStepPrompt").activeInHierarchy);
        MatchAll();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TutorialSkipsTheTapPromptOnAConsole() {
        // On PS4 the tap prompt never freezes time and TapStep is left in place, yet the arrow
        // prompt still follows.
        Run("platform PS4", "press Tutorial", "frames 70");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find("TapStep") != null);
        Run("frames 20");
        Assert.True(Find("ArrowStepPrompt").activeInHierarchy);
    }

    [Fact]
    public void TutorialOnPhonesEndsAfterThreeLandingsPerColumn() {
        // On Android the keyboard steps are removed, but the tap prompt still freezes time.
        Run("platform Android", "press Tutorial", "frames 70");
        Assert.True(Find("ArrowStep") == null && Find("SpaceStep") == null);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("TapStepPrompt").activeInHierarchy);
        Click(0);
        Assert.Equal(1, Time.timeScale);
        for (int landing = 1; landing <= 2; landing++) {
            Assert.True(PersistentVals.tutorial);
            Run("frames 10");
            MatchAll();
            Land(landing);
        }
        // The third row crosses unmatched: the tutorial still ends, and time runs on to the miss.
        for (int i = 0; i < 200 && PersistentVals.tutorial; i++) Run("frames 1");
        Assert.False(PersistentVals.tutorial);
        Assert.True(PersistentVals.pauseEnabled);
        Assert.True(Find("MatchStep") == null);
        Assert.Equal(1, Time.timeScale);
        // Clicking a basic column makes it differ, and column 0 is used when FindIndex returns -1.
        // Time stays at 1 because no match prompt follows the tutorial's end, and the third
        // landing ends the game.
        int basic = System.Array.FindIndex(Bottom, b => b.IsBasicColor());
        Click(System.Math.Max(basic, 0));
        Assert.Equal(1, Time.timeScale);
        Land(3);
        Assert.False(Grid.playing);
    }
}
