/*
 * Each frame, passes the horizontal screen position of every active touch, or of the held left
 * mouse button, to the grid as a column click. It resets the grid's swappability once no touches
 * remain or the button is released.
 */
using UnityEngine;

public class ControlsManager : MonoBehaviour {

    Grid grid;
	// Use this for initialization
	void Start () {
        grid = Grid.GetInstance();
    }
	
	// Update is called once per frame
	void Update () {
		// Touch input is read only on Android and iOS; every other platform uses the mouse.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount > 0)
            {
                for (int x = 0; x < Input.touchCount; x++)
                {
                    if (Input.GetTouch(x).phase != TouchPhase.Ended && Input.GetTouch(x).phase != TouchPhase.Canceled)
                    {
                        grid.ColumnClicked(Input.GetTouch(x).position.x);
                    }
                }
            }
            else
            {
                grid.ResetSwappability();
            }
        }
        else
        {
            if (Input.GetMouseButtonUp(0))
            {
                grid.ResetSwappability();
            }
            else if (Input.GetMouseButton(0))
            {
                grid.ColumnClicked(Input.mousePosition.x);
            }
        }
    }

    void checkTouch(Vector3 pos)
    {
        Debug.Log("Touched");
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Grid grid = Grid.GetInstance();
        grid.ColumnClicked(wp.x);
    }
}
