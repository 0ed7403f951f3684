using UnityEngine;

[System.Serializable]
public partial class PlayerXTracker : MonoBehaviour {

	public GameObject Player;

	public void Start () {
	}

	public void Update () {
		if (Player == null) return;
		float vx = Player.transform.position.x;
		Vector3 vp = gameObject.transform.position;
		int vz;
		Vector3 te;
		float hs;
		Vector3 th;
		vp.x = vx;
		gameObject.transform.position = vp;

		// Order matters: x is first copied, then clamped to 0 when the player is at or left of 0.
		if (!(Player.transform.position.x > 0)) {
			vz = 0;
			te = gameObject.transform.position;
			te.x = vz;
			gameObject.transform.position = te;
		}
		// Player x at or beyond 94.22674 pins this object there; the value is fixed here, not read
		// from the level.
		if (!(Player.transform.position.x < 94.22674f)) {
			hs = 94.22674f;
			th = gameObject.transform.position;
			th.x = hs;
			gameObject.transform.position = th;
		}
	}
}
