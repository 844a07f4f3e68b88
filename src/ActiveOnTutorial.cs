/*
 * At startup, shows or hides each listed object depending on whether tutorial mode is on, either
 * globally through PersistentVals or for this component alone.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveOnTutorial : MonoBehaviour {

    public bool tutorial = false;
    public List<GameObject> gameObjectsToActivate;

    // Use this for initialization
    void Start () {
        if (PersistentVals.tutorial || tutorial)
        {
            gameObjectsToActivate.ForEach(x => { x.gameObject.SetActive(true); });
        }
        else
        {
            gameObjectsToActivate.ForEach(x => { x.gameObject.SetActive(false); });
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
