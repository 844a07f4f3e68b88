/*
 * Gives Host two scene builders, the menu at index 0 and the game at index 1, each creating its
 * objects through small helpers and wiring the scripts' public fields to them. Host.Load runs a
 * builder with waking suspended, so every object is linked and deactivated before any Awake.
 * Objects set inactive here get no Awake or Start until something activates them, and the inactive
 * block is what Grid's blockPrefab field points at.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the two scenes as their scene files would hold them (world units; GUI elements in screen
/// fractions).
/// </summary>
public static class Scenes {
    public static void Register() {
        Host.scenes.Clear();
        Host.scenes.Add(Menu);
        Host.scenes.Add(Game);
    }

    /// <summary>
    /// Width and height become localScale, which the stub physics and GUI hit tests read as the box
    /// size; for GUI elements all four values are screen fractions, e.g. the PauseButton is centred
    /// 92% across and 95% up.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float width = 1, float height = 1) {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        g.transform.localScale = new Vector3(width, height, 1);
        return g;
    }

    /// <summary>
    /// A texture carries only its name, which Show prints and GUILayout.Button(Texture) uses as the
    /// button label, so "press play" names the play icon.
    /// </summary>
    static Texture Image(string name) {
        return new Texture { name = name };
    }

    static void Camera() {
        GameObject camera = Make("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        // With size 5 the view spans world y from -5 to 5; on the default 480x800 portrait screen,
        // x spans -3 to 3.
        camera.AddComponent<Camera>().orthographicSize = 5;
    }

    static GUIText Text(string name, string text, float x, float y, float width, float height) {
        GUIText element = Make(name, x, y, width, height).AddComponent<GUIText>();
        element.text = text;
        return element;
    }

    static void Menu() {
        Camera();
        MainMenuUI menu = Make("MainMenu").AddComponent<MainMenuUI>();
        menu.style = new GUIStyle();
        menu.playIcon = Image("play");
        GameObject icon = Make("RotateIcon", 0.5f, 0.5f, 0.3f, 0.2f);
        menu.changeOrientationIcon = icon.AddComponent<GUITexture>();
        menu.changeOrientationIcon.texture = Image("rotate");
        icon.AddComponent<AlwaysRotate>();
        icon.SetActive(false);
    }

    static void Game() {
        Camera();
        // The floor's top edge is at -5.5, just below the view, and a block of height 1 comes to
        // rest on it centred at -6 + (1 + 1) / 2 = -5.
        Make("Floor", 0, -6, 20, 1).AddComponent<Collider2D>();
        GameObject gridLine = Make("GridLine", 0, 0, 0.05f, 10);
        gridLine.AddComponent<Renderer>();
        gridLine.SetActive(false);

        GameObject block = Make("Block");
        block.AddComponent<Renderer>();
        block.AddComponent<Rigidbody2D>();
        block.AddComponent<Collider2D>();
        block.AddComponent<Block>();
        // When the block is instantiated, this child is copied with it, and Relink points the
        // copy's Outline field at the copied child.
        GameObject outline = Make("Outline");
        outline.transform.SetParent(block.transform);
        outline.AddComponent<Renderer>();
        outline.SetActive(false);
        block.AddComponent<Outline>().outline = outline;
        block.SetActive(false);

        GameObject gridObject = Make("Grid");
        Grid grid = gridObject.AddComponent<Grid>();
        gridObject.AddComponent<ControlsManager>();
        grid.blockPrefab = block.GetComponent<Block>();
        grid.gridLine = gridLine;
        grid.highScoreText = Text("HighScore", "", 0.15f, 0.95f, 0.2f, 0.05f);
        grid.currentScoreText = Text("Score", "", 0.5f, 0.95f, 0.2f, 0.05f);

        GameObject pause = Make("PauseButton", 0.92f, 0.95f, 0.12f, 0.07f);
        grid.pauseButton = pause.AddComponent<GUITexture>();
        grid.pauseButton.texture = Image("pause");
        PauseController controller = pause.AddComponent<PauseController>();
        controller.playTexture = Image("play");
        controller.menu = Make("PauseMenu");
        foreach (string name in new[] { "Retry", "Menu" }) {
            GUIText option = Text(name, name, 0.5f, name == "Retry" ? 0.6f : 0.4f, 0.4f, 0.08f);
            option.transform.SetParent(controller.menu.transform);
            option.gameObject.AddComponent<LoadLevelOnTouch>().reload = name == "Retry";
        }
        controller.menu.SetActive(false);

        var steps = new List<GameObject>();
        steps.Add(Step("TapStep", 2, "Tap a column to swap its colour", out GameObject prompt));
        steps[0].AddComponent<TutorialWaitForSwap>().swapInstructions = prompt;
        steps.Add(Step("ArrowStep", 0.5f, "Pick a column with the arrow keys", out prompt));
        steps[1].AddComponent<TutorialArrowKeys>().swapInstructions = prompt;
        steps.Add(Step("SpaceStep", -1, "Press space to swap", out prompt));
        steps[2].AddComponent<TutorialSpaceBar>().swapInstructions = prompt;
        steps.Add(Step("MatchStep", -3, "Match every column", out prompt));
        steps[3].AddComponent<TutorialWaitForMatch>().matchInstructions = prompt;
        Make("Tutorial").AddComponent<ActiveOnTutorial>().gameObjectsToActivate = steps;
    }

    // A trigger across the screen, with its prompt hidden until a block crosses it.
    static GameObject Step(string name, float y, string text, out GameObject prompt) {
        // As a trigger, the box sends OnTriggerEnter2D but never stops a falling body, since
        // physics rests bodies only on non-trigger colliders.
        GameObject step = Make(name, 0, y, 20, 0.2f);
        step.AddComponent<Collider2D>().isTrigger = true;
        // Every prompt sits at the screen centre, whatever the height of its step.
        prompt = Text(name + "Prompt", text, 0.5f, 0.5f, 0.8f, 0.1f).gameObject;
        prompt.transform.SetParent(step.transform);
        prompt.SetActive(false);
        return step;
    }
}
