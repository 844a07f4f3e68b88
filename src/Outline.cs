using UnityEngine;

/// <summary>
/// Shows or hides the outline drawn around a block; Grid uses it to mark the keyboard selection.
/// </summary>
public class Outline : MonoBehaviour {
    public GameObject outline;

    public void ShowHide_Outline(bool show) {
        outline.SetActive(show);
    }
}
