/*
 * Freezes the game and shows the instructions when a block enters this trigger, except on console
 * platforms. A mouse press, or any touch on the screen, restores time and removes both the
 * instructions and this object.
 */
using UnityEngine;

public class TutorialWaitForSwap : MonoBehaviour {
    public bool waitingForSwap;
    public GameObject swapInstructions;
	void OnTriggerEnter2D(Collider2D other){
        if (Application.isConsolePlatform){
            return;
        }
        if (other.gameObject.GetComponent<Block>() != null)
        {
		    WaitForSwap ();
        }
	}
	void Update(){
		if (waitingForSwap) {
			// touchCount counts any finger on the screen, not only one that has just touched down.
			if (Input.GetMouseButtonDown (0) || Input.touchCount > 0) {
                Resume();
            }
		}
	}
	void WaitForSwap(){
		Time.timeScale = 0;
		swapInstructions.SetActive(true);
		waitingForSwap = true;
	}
	void Resume(Block block = null){
		Time.timeScale = 1;
		Destroy(swapInstructions);
		waitingForSwap = false;
		Destroy (this.gameObject);
	}
}
