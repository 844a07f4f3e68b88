/*
 * Checks rules beneath normal play with the same Play harness. These are which columns hide when a
 * row fails and how high scores are keyed and when they stop being saved. They also cover the fact
 * that each new bottom row has a non-basic block, how a held pointer differs from the swap key,
 * and the menu's wait for portrait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the game rests on, where GameTests would not notice a fault.
/// </summary>
public class RuleTests : Play {
    [Fact]
    public void FailedRowStillHidesItsMatchedColumns() {
        Run("press play", "frames 10");
        MatchAll();
        // Unmatching only column 0 fails the row, but matched columns 1 to 3 still hide while
        // column 0 stays visible.
        Click(0);
        Land(1);
        Assert.False(Grid.playing);
        Assert.True(Bottom[0].gameObject.activeSelf);
        Assert.All(Bottom.Skip(1), b => Assert.False(b.gameObject.activeSelf));
    }

    [Fact]
    public void HighScoreIsKeptPerColumnCountAndNotAfterAContinuedGame() {
        Run("press 3", "press play", "frames 10");
        MatchAll();
        Land(1);
        Assert.Equal(1, Host.prefs["HighScore3"]);
        Assert.False(Host.prefs.ContainsKey("HighScore4"));
        // Pressing pause after the game ends continues it with the score carried over. Reaching 2
        // then neither saves a new HighScore3 nor updates the high score text.
        Land(2);
        Assert.False(Grid.playing);
        ClickPause();
        Run("frames 10");
        MatchAll();
        Land(2);
        Assert.Equal("2", Grid.currentScoreText.text);
        Assert.Equal(1, Host.prefs["HighScore3"]);
        Assert.Equal("1", Grid.highScoreText.text);
    }

    [Fact]
    public void BottomRowNeverComesOutAllBasic() {
        Run("press 3", "press play");
        // Each of 100 respawns through q must produce at least one non-basic bottom block.
        for (int i = 0; i < 100; i++) {
            Run("key q");
            Assert.Contains(Bottom, b => !b.IsBasicColor());
        }
    }

    [Fact]
    public void PointerSwapIsLockedUntilReleaseButTheKeyboardSwapIsForced() {
        Run("press play", "frames 10");
        Color first = Bottom[0].currentColor;
        // What ControlsManager does in each frame the mouse button is held.
        Grid.ColumnClicked(10f);
        // The second call, as in a held button, must not swap again. The swap key on the outlined
        // column 0 then swaps it back even though the pointer was never released.
        Grid.ColumnClicked(10f);
        Assert.NotEqual(first, Bottom[0].currentColor);
        Run("key Right", "key Swap");
        Assert.Equal(first, Bottom[0].currentColor);
        Run("key Swap");
        Assert.NotEqual(first, Bottom[0].currentColor);
    }

    [Fact]
    public void PlayWaitsForPortraitWhenPortraitIsLocked() {
        // Four columns lock portrait, so starting in landscape keeps the menu loaded until the
        // device turns back to portrait.
        Run("rotate LandscapeLeft", "press 4", "press play", "frames 5");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Find("RotateIcon").activeInHierarchy);
        Run("rotate Portrait", "frames 2");
        Assert.Equal(1, Application.loadedLevel);
    }
}
