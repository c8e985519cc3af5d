/*
 * Snaps the chest back to chestPosition, in local space, whenever a collider named "chest" enters
 * this stage's trigger.
 */
using UnityEngine;

public class StealStage : MonoBehaviour {
    public Vector3 chestPosition;
    public GameObject chest;
	
	// Update is called once per frame
	void Update () {
	
	}
    private void init()
    {
        chest.transform.localPosition = chestPosition;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "chest")
        {
            init();
        }
    }

}
