/*
 * Exposes a public Block field named selected and a Select method that takes a column number.
 */
using UnityEngine;

public class SelectionManager : MonoBehaviour {
	public Block selected;
	public void Select (int colNum) {
	}
}
