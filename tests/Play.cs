using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through example/'s scenes and commands, as a player would. The game keeps statics,
/// so every test starts from a freshly loaded menu with them set back.
/// </summary>
public abstract class Play {
    protected Play() {
        PersistentVals.lockLandscape = PersistentVals.lockPortrait = PersistentVals.tutorial = false;
        PersistentVals.numCols = -1;
        PersistentVals.pauseEnabled = true;
        PersistentVals.difficulty = 2;
        Time.timeScale = 1;
        Host.prefs.Clear();
        Run("platform LinuxPlayer", "rotate Portrait");
        Scenes.Register();
        Host.Load(0);
    }

    protected static void Run(params string[] commands) {
        foreach (string command in commands) Program.Run(command);
    }

    protected static Grid Grid { get { return Grid.GetInstance(); } }
    protected static Block[] Top { get { return Grid.GetTopBlocks(); } }
    protected static Block[] Bottom { get { return Grid.bottomBlocks; } }

    protected static GameObject Find(string name) {
        return Host.objects.FirstOrDefault(o => o.name == name);
    }

    protected static Color Drawn(string label) {
        return Host.drawn.Single(c => c.label == label).color;
    }

    protected static void Click(int column, int y = 100) {
        Run((Application.isMobilePlatform ? "touch " : "click ") + (column + 0.5f) * Screen.width / Grid.GetNumColumns() + " " + y);
    }

    protected static void ClickPause() {
        Run("click 441 760");
    }

    // Swaps every bottom block that differs from the basic top row.
    protected static void MatchAll() {
        for (int i = 0; i < Bottom.Length; i++) {
            if (!Bottom[i].IsBasicColor()) Click(i);
        }
    }

    // Runs frames until the grid stops playing or the score reaches the count.
    protected static void Land(int score) {
        for (int i = 0; i < 600 && Grid.playing && Grid.currentScoreText.text != score.ToString(); i++) Run("frames 1");
    }
}
