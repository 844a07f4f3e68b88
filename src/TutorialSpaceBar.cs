/*
 * On desktop only, freezes the game and shows the instructions when a block enters this trigger.
 * The first Swap press restores time and removes both the instructions and itself.
 */
using UnityEngine;

public class TutorialSpaceBar : MonoBehaviour {
    public bool waitingForSwap;
    public GameObject swapInstructions;
    void Awake()
    {
        if (Application.isMobilePlatform)
        {
            Destroy(this.gameObject);
        }
    }
	void OnTriggerEnter2D(Collider2D other){
        if (other.gameObject.GetComponent<Block>() != null)
        {
		    WaitForSpace ();
        }
	}
	void Update(){
		if (waitingForSwap) {
			if (Input.GetButtonDown ("Swap")) {
                Resume();
            }
		}
	}
	void WaitForSpace(){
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
