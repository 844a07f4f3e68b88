/*
 * On desktop only, stops the game when a block enters this trigger and shows the instructions.
 * After Left or Right has been pressed numArrowsTilResume times, it restores time and removes both
 * the instructions and itself.
 */
using UnityEngine;

public class TutorialArrowKeys : MonoBehaviour {
    public bool waitingForSwap;
    public GameObject swapInstructions;
    private int currentPressed;
    public int numArrowsTilResume = 2;
    /// <summary>
    /// On mobile platforms the object removes itself at once, so it never triggers there.
    /// </summary>
    void Awake(){
        if (Application.isMobilePlatform){
            Destroy(this.gameObject);
        }
    }
	void OnTriggerEnter2D(Collider2D other){
        if (other.gameObject.GetComponent<Block>() != null)
        {
		    WaitForArrows ();
        }
	}
	void Update(){
		if (waitingForSwap) {
			if (Input.GetButtonDown ("Left") ||
                Input.GetButtonDown("Right")) {
                    // With the default of 2, the second arrow press resumes.
                    if (++currentPressed >= numArrowsTilResume){
                        Resume();
                    }
                }
		}
	}
	void WaitForArrows(){
		// A time scale of 0 halts the physics that moves the blocks, while Update and input keep
		// working.
		Time.timeScale = 0;
		swapInstructions.SetActive(true);
		waitingForSwap = true;
	}
	void Resume(){
		Time.timeScale = 1;
		Destroy(swapInstructions);
		waitingForSwap = false;
		Destroy (this.gameObject);
	}
}
