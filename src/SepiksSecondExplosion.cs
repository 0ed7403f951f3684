using UnityEngine;

/// <summary>
/// Runs once on spawn: shakes the camera, spawns sparks and an engram, starts the mission-end
/// countdown and scatters the remains.
/// </summary>
public class SepiksSecondExplosion : MonoBehaviour
{

    public Transform sparksExplosion;
    public Transform EngramPrefab;
    public Transform[] Remains;

    public float remainsForceAmount = 200; // Amount of force applied to remains

    public float camShakeAmt = 0.005f; // amount to shake
    public float camShakeLength = 0.5f; // length to shake

    private Transform mE;
    private GameObject psi;

    CameraShake camShake; // reference to our camera's shake script

    // Use this for initialization
    void Start()
    {
        // Shake Camera
        camShake = GameMaster.gm.GetComponent<CameraShake>();
        camShake.Shake(camShakeAmt, camShakeLength);

        Instantiate(sparksExplosion, transform.position, transform.rotation);

        // Spawn Engram
        Transform EngramClone;
        EngramClone = Instantiate(EngramPrefab, transform.position, Quaternion.identity) as Transform;

        // Apply spin to Engram
        Rigidbody2D EngramRB = EngramClone.FindChild("Engram").GetComponent<Rigidbody2D>();

        // Needs a tagged object with a "MISSION END" child holding a "_Time" child with CountDown.
        psi = GameObject.FindWithTag("PlayerStatusIndicator");

        mE = psi.transform.FindChild("MISSION END");
        mE.gameObject.active = true;

        Transform _time = mE.transform.FindChild("_Time");

        _time.GetComponent<CountDown>().StartCountDown();

        EngramRB.AddTorque(Random.Range(-10f, 10f));
        // Bounce the engram
        EngramRB.AddForce(EngramClone.transform.up * Random.Range(400, 500));
        EngramRB.AddTorque(Random.Range(-20f, 20f));


        // Apply force to Remains

        for (int i = 0; i < Remains.Length; i++)
        {
            // With remainsForceAmount 200, x runs -200 to 200 and y 100 to 400, so remains always
            // fly upward.
            Vector3 ApplyForce = new Vector3(Random.Range(-remainsForceAmount, remainsForceAmount), Random.Range(remainsForceAmount / 2, remainsForceAmount * 2), 0);
            Remains[i].GetComponent<Rigidbody2D>().AddForce(ApplyForce);
            Remains[i].GetComponent<Rigidbody2D>().AddTorque(Random.Range(-100, 100));
        }
    }
}
