/*
 * Runs the main menu and holds the settings that the game scene reads. PersistentVals stores
 * static fields for the orientation lock, column count, difficulty, tutorial and pause state; Grid
 * reads numCols and the locks. MainMenuUI draws IMGUI buttons in a landscape or portrait layout,
 * sizing them through shared width and height fields that each section sets before drawing. Play
 * and Tutorial go through LoadNextLevel, which loads the next scene only once the screen
 * orientation fits the lock.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// Static fields keep their values across scene loads, which is how the menu's choices reach the
/// game scene.
/// </summary>
public static class PersistentVals{
    public static bool lockLandscape;
    public static bool lockPortrait;
    public static bool tutorial;
    /// <summary>
    /// Setting one lock always clears the other, so at most one is true.
    /// </summary>
    public static void LockLandscape()
    {
        lockLandscape = true;
        lockPortrait = false;
    }
    public static void LockPortrait()
    {
        lockLandscape = false;
        lockPortrait = true;
    }
    /// <summary>
    /// -1 means no choice has been made yet; Grid uses this value only when it is 3 or more.
    /// </summary>
    public static int numCols = -1;
    public static bool pauseEnabled = true;
    public static int difficulty = 2;
}
public class MainMenuUI : MonoBehaviour {
    public GUIStyle style;
    public Color selectedBackgroundColor = Color.green;
    public Color defaultBackgroundColor = Color.grey;
    public int defaultPortraitNum = 4;
    public int defaultLandscapeNum = 5;
    public int maxDifficultyLevels = 3;
    /// <summary>
    /// Button reads these at draw time, so each layout section sets them just before drawing its
    /// buttons.
    /// </summary>
    private float width;
    private float height;
    /// <summary>
    /// Once set, it stays true, so Update keeps retrying the load every frame until the orientation
    /// fits.
    /// </summary>
    private bool loadNextLevel;
    public GUITexture changeOrientationIcon;
    public Texture playIcon;
    ArrayList numberButtons;

    /// <summary>
    /// Clears both locks, so play uses the default portrait column count until a numbered button is
    /// pressed.
    /// </summary>
    void Start()
    {
        PersistentVals.lockLandscape = false;
        PersistentVals.lockPortrait = false;
        PersistentVals.numCols = defaultPortraitNum;
    }

    void Update()
    {
        if (loadNextLevel)
        {
            LoadNextLevel();
        }
    }

    /// <summary>
    /// The area begun here is closed at the end of each Set*GUI method.
    /// </summary>
    void OnGUI()
    {

        GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
        if (PersistentVals.lockLandscape)
        {
            SetLandscapeGUI();
        }
        else
        {
            SetPortraitGUI();
        }
    }
    /// <summary>
    /// Three vertical groups side by side: difficulty, play and tutorial, then column counts.
    /// </summary>
    void SetLandscapeGUI()
    {
        GUILayout.BeginHorizontal();

        GUILayout.BeginVertical();
        width = Screen.width / 8f;
        height = Screen.height / 10f;
        GUILayout.FlexibleSpace();

        SetDifficultyButtons();
        GUILayout.FlexibleSpace();

        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();

        GUILayout.BeginVertical();
        width = Screen.width / 3f;
        height = Screen.height / 4f;
        GUILayout.FlexibleSpace();

        SetPlayButton();
        GUILayout.FlexibleSpace();

        SetTutorialButton();
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();

        GUILayout.BeginVertical();
        width = Screen.width / 8f;
        height = Screen.height / 10f;
        GUILayout.FlexibleSpace();

        SetNumberedButtons();
        GUILayout.FlexibleSpace();

        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        
    }
    /// <summary>
    /// Play is centred, followed by tutorial and a shorter difficulty row, then rows of portrait
    /// counts and landscape counts.
    /// </summary>
    void SetPortraitGUI()
    {
        width = Screen.width / 3f;
        height = Screen.height / 4.5f;

        GUILayout.BeginVertical();

        GUILayout.FlexibleSpace();
        GUILayout.FlexibleSpace();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        SetPlayButton();
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();

        SetTutorialButton();
        height = Screen.height / 12f;
        GUILayout.FlexibleSpace();

		GUILayout.BeginHorizontal();
		SetDifficultyButtons();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();

        //NUMBERED BUTTONS
		GUILayout.BeginHorizontal ();
        GUILayout.FlexibleSpace();
        SetPortraitNumberedButtons();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        SetLandscapeNumberedButtons();
        GUILayout.EndHorizontal();

        GUILayout.EndVertical();
        GUILayout.EndArea();

    }
    /// <summary>
    /// Shows the currently chosen count in the selected colour and stores a clicked count; returns
    /// true only on the click.
    /// </summary>
    bool BasicButton(int numCols)
    {
        if (PersistentVals.numCols == numCols)
        {
            GUI.backgroundColor = selectedBackgroundColor;
        }
        else
        {
            GUI.backgroundColor = defaultBackgroundColor;
        }

        bool result = Button(numCols.ToString());
        if (result == true)
        {
            PersistentVals.numCols = numCols;
        }
        return result;
    }
    /// <summary>
    /// Levels 1 to 3 get labels; any other level gets an empty label.
    /// </summary>
    bool DifficultyButton(int difficulty)
    {
        if (PersistentVals.difficulty == difficulty)
        {
            GUI.backgroundColor = selectedBackgroundColor;
        }
        else
        {
            GUI.backgroundColor = defaultBackgroundColor;
        }
		string text = string.Empty;
		switch (difficulty) {
			case 1:
				text = "Easy";
				break;
			case 2:
				text = "Medium";
				break;
			case 3:
				text = "Hard";
				break;
		}
        bool result = Button(text);
        if (result == true)
        {
            PersistentVals.difficulty = difficulty;
        }
        return result;
    }
    bool Button(string text)
    {
        return GUILayout.Button(text, GUILayout.Width(width), GUILayout.Height(height));
    }
    void Label(string content){
        GUILayout.Label(content, style);
    }
    /// <summary>
    /// If a lock is set and the screen is not yet in that orientation, the method shows the rotate
    /// icon and waits. For example, with landscape locked and the screen in portrait, the next
    /// Update checks again.
    /// </summary>
    void LoadNextLevel()
    {
        loadNextLevel = true;
        if (Screen.orientation != ScreenOrientation.LandscapeLeft && PersistentVals.lockLandscape)
        {
            changeOrientationIcon.gameObject.SetActive(true);
        }
        else if (Screen.orientation != ScreenOrientation.Portrait && PersistentVals.lockPortrait)
        {
            changeOrientationIcon.gameObject.SetActive(true);
        }
        else
        {
            changeOrientationIcon.gameObject.SetActive(false);
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }
	void SetDifficultyButtons(){ 
		for (int i=1; i<=maxDifficultyLevels; i+=1) {
			DifficultyButton (i);
		}
	}
    void SetPlayButton()
    {
        // A clear background leaves only the icon visible.
        GUI.backgroundColor = Color.clear;
        if (GUILayout.Button(playIcon, GUILayout.Width(width), GUILayout.Height(height)))
        {
            LoadNextLevel();
        }
    }
    /// <summary>
    /// The tutorial always runs in portrait with 4 columns.
    /// </summary>
    void SetTutorialButton()
    {
        GUI.backgroundColor = defaultBackgroundColor;
        if (GUILayout.Button("Tutorial"))
        {
            PersistentVals.LockPortrait();
            PersistentVals.tutorial = true;
            PersistentVals.numCols = 4;
            LoadNextLevel();
        }
    }
    void SetPortraitNumberedButtons()
    {
        // Because || short-circuits, a click on 3 skips drawing 4 and 5 in that GUI pass.
        if (BasicButton(3) || BasicButton(4) || BasicButton(5))
        {
            PersistentVals.LockPortrait();
        }
    }
    void SetLandscapeNumberedButtons(){
        if (BasicButton(6) || BasicButton(7) || BasicButton(8))
        {
            PersistentVals.LockLandscape();
        }
    }
    void SetNumberedButtons()
    {
        SetPortraitNumberedButtons();
        SetLandscapeNumberedButtons();
    }
}
