/*
 * Toggles pause from a GUITexture button and shows a menu while paused. Each frame it looks up the
 * Grid and, while pausing is enabled, checks for taps on its texture. It also pauses by itself
 * whenever the grid stops playing or the app goes to the background. Pause removes the top blocks,
 * swaps the icon, shows the menu and stops time; Unpause rebuilds the level and restores the saved
 * time scale.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {
    public bool paused;
    public GameObject menu;
    public Texture playTexture;
    Texture pauseTexture;
    Grid grid;
    bool active = true;
    /// <summary>
    /// Holds the time scale from before the pause so Unpause can restore it.
    /// </summary>
    float timeScaleToggle = 0.1f;
    // Use this for initialization
    void Start () {
        pauseTexture = GetComponent<GUITexture>().texture;
    }
    /// <summary>
    /// Uses the grid reference found in the last Update.
    /// </summary>
    void OnApplicationPause(bool applicationHasPaused){
        if(applicationHasPaused && !paused){
            Pause();
        }
    }
	// Update is called once per frame
	void Update () {
        grid = Grid.GetInstance();
        if (PersistentVals.pauseEnabled)
        {
            GetComponent<GUITexture>().enabled = true;
            CheckTouch();
            // This is how a mismatch in Grid opens the pause menu.
            if (grid.playing == false && paused == false){
                Pause();
            }
        }
        else
        {
            GetComponent<GUITexture>().enabled = false;
        }
	}
    private void Activate()
    {
        active = true;
        GetComponent<GUITexture>().enabled = true;
    }
    private void Deactivate()
    {
        active = false;
        GetComponent<GUITexture>().enabled = false;
    }
    /// <summary>
    /// On mobile, only ended touches count, and the first hit returns so that two touches in one
    /// frame cannot toggle twice.
    /// </summary>
    private void CheckTouch(){
        Vector3 v3Pos = Vector3.zero;
        if (Application.platform == RuntimePlatform.Android ||
           Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                foreach (Touch t in Input.touches)
                {
                    if (t.phase == TouchPhase.Ended)
                    {
                        if (CheckHit(t.position))
                        {
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                CheckHit(Input.mousePosition);
            }
        }

    }
    private bool CheckHit(Vector3 pos)
    {
        if (GetComponent<GUITexture>().HitTest(pos, Camera.main))
        {
            if (paused)
            {
                Unpause();
            }
            else
            {
                Pause();
            }
            return true;
        }
        return false;
    }
    public void Pause()
    {
        paused = true;
        grid.playing = false;
        grid.DestroyTopColumns();
        if (playTexture != null)
            GetComponent<GUITexture>().texture = playTexture;
        menu.SetActive(true);
        // Saved before zeroing, so Unpause restores the earlier value, such as 1, and not 0.
        timeScaleToggle = Time.timeScale;
        Time.timeScale = 0f;

    }
    public void Unpause()
    {
        // InstantiateLevel sets playing back to true; otherwise the next Update would see playing
        // false and pause again.
        grid.InstantiateLevel();
        GetComponent<GUITexture>().texture = pauseTexture;
        menu.SetActive(false);
        paused = false;
        Time.timeScale = timeScaleToggle;

    }
}
