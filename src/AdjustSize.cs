using UnityEngine;

/// <summary>
/// Empty component: attaching it adds no behaviour.
/// </summary>
public class AdjustSize : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {
    }
}
