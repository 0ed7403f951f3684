/*
 * Each frame, sets this object's x to the Player's x, clamped to the range 0 to 94.22674, leaving
 * y and z unchanged.
 */
using UnityEngine;

[System.Serializable]
public partial class PlayerXTracker : MonoBehaviour {

	public GameObject Player;

	public void Start () {
	}

	public void Update () {
		if (Player == null) return;
		Vector3 position = gameObject.transform.position;
		position.x = Player.transform.position.x;
		gameObject.transform.position = position;

		// Negated comparisons also catch NaN: a NaN x triggers both checks and ends at 94.22674.
		if (!(Player.transform.position.x > 0)) {
			position = gameObject.transform.position;
			position.x = 0;
			gameObject.transform.position = position;
		}
		if (!(Player.transform.position.x < 94.22674f)) {
			position = gameObject.transform.position;
			position.x = 94.22674f;
			gameObject.transform.position = position;
		}
	}
}
