using UnityEngine;

public class creditScroll : MonoBehaviour {

    private float timer = 30f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Time.timeSinceLevelLoad restarts with each scene, so the menu loads 30 seconds after
		// this scene opens.
		if(Time.timeSinceLevelLoad >= timer)
        {
            Application.LoadLevel("Start Menu");
        }
	}
}
