/*
 * Turns a GUIText into a scene-loading button. On a touch that begins on mobile, or a left mouse
 * press elsewhere, it hit-tests the press against this object's GUIText. On a hit it resets time
 * scale, then reloads the active scene or loads the one before it in the build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelOnTouch : MonoBehaviour {
	public bool reload;
	// Update is called once per frame
    void Update()
    {
        if (Application.isMobilePlatform)
        {
            if (Input.touchCount > 0)
            {
                Debug.Log("Touch Count is bigger:" + Input.GetTouch(0).phase);
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    Debug.Log("Touch phase began");
                    checkTouch(Input.GetTouch(0).position);
                }
            }
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                checkTouch(Input.mousePosition);
            }
        }
    }
	void checkTouch(Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint (pos);
		Vector2 touchPos = new Vector2 (wp.x, wp.y);
		Collider2D hit = Physics2D.OverlapPoint (touchPos);
		if (GetComponent<GUIText> ().HitTest (pos, Camera.main)) {
			// Time.timeScale is global and survives scene loads, so it is reset here in case a
			// pause or a tutorial left it at 0.
			Time.timeScale = 1;
			if (reload) {
                SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
			} else {
                SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex - 1);
            }
		}
	}
}
