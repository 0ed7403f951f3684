using UnityEngine;

// Shakes the MainCamera-tagged object; on the GameMaster object.
public class CameraShake : MonoBehaviour
{
    float shakeAmt;
    float shakeEnd;
    Vector3 offset;

    public void Shake(float amt, float length)
    {
        shakeAmt = amt;
        shakeEnd = Time.time + length;
    }

    void Update()
    {
        GameObject cam = GameObject.FindWithTag("MainCamera");
        if (cam == null)
        {
            return;
        }
        // Take back last frame's offset, then add a new one while the shake lasts
        cam.transform.position -= offset;
        offset = Vector3.zero;
        if (Time.time < shakeEnd)
        {
            offset = new Vector3(Random.Range(-shakeAmt, shakeAmt), Random.Range(-shakeAmt, shakeAmt), 0);
            cam.transform.position += offset;
        }
    }
}
