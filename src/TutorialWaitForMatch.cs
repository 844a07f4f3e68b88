/*
 * Guides the player through matching in the tutorial. Each block entering the trigger counts as a
 * try. On a mismatch, it subscribes to Grid.swapped and freezes time with a prompt until a swap
 * makes the rows match. After numColumns × 3 tries, or a match once numColumns checks have passed,
 * Done ends the tutorial and turns pausing back on.
 */
using UnityEngine;

public class TutorialWaitForMatch : MonoBehaviour {
    public bool waitingForMatch;
    public GameObject matchInstructions;
    private int checks;
    private int tries;
	void OnTriggerEnter2D(Collider2D other){
        if (other.gameObject.GetComponent<Block>() != null){
            tries++;
            // Passing false only tests the colours, so no blocks are hidden.
            if (Grid.GetInstance().BlockRowsMatch(false) == false){
                WaitForMatch();
            }
            // With 4 columns, the tutorial ends on the 12th block entry.
            if (tries >= Grid.GetInstance().GetNumColumns() * 3){
                Done();
            }
        }
    }
	void WaitForMatch(){
        // Removed first so OnSwap stays attached once however many mismatches come.
        Grid.GetInstance().swapped -= OnSwap;
        Grid.GetInstance().swapped += OnSwap;
		CheckIfMatched ();
	}
    void OnSwap(Block b)
    {
        if (waitingForMatch)
        {
            CheckIfMatched();
        }
    }
	void CheckIfMatched(){
        if (Grid.GetInstance().BlockRowsMatch(false))
        {
            Time.timeScale = 1;
            // A match within the first numColumns checks just hides the prompt; later ones finish
            // the tutorial.
            if (checks < Grid.GetInstance().GetNumColumns())
            {
                matchInstructions.SetActive(false);
                waitingForMatch = false;
            }
            else
            {
                Done();
                Grid.GetInstance().swapped -= OnSwap;
            }
        }
        else
        {
            waitingForMatch = true;
            matchInstructions.SetActive(true);
            Time.timeScale = 0;
        }
        // Counts every check, including the first one made from WaitForMatch.
        checks++;
    }
    void Done()
    {
        Destroy(matchInstructions);
        PersistentVals.tutorial = false;
        PersistentVals.pauseEnabled = true;
        Time.timeScale = 1;
        Destroy(this.gameObject);
        // Unsubscribing stops the grid's event from calling into this destroyed component.
        Grid.GetInstance().swapped -= OnSwap;
    }
}
