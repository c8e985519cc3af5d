using UnityEngine;

/// <summary>
/// Goal zone inside a stage prefab; touching it with the chest ends the mini-game successfully.
/// </summary>
public class StealGoal : MonoBehaviour {
    public StealForm sf;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Matches the chest by object name, so the chest must be named exactly "chest".
        if (other.name=="chest")
        {
            sf.SendMessage("onSuccedd");
            // Deactivating the form stops the drag and triggers StealForm.OnDisable.
            sf.gameObject.SetActive(false);
        }
    }
}
