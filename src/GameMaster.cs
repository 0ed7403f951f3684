using UnityEngine;

// Holds the scene-wide scripts; CameraShake sits on the same object.
public class GameMaster : MonoBehaviour
{
    public static GameMaster gm;

    void Awake()
    {
        gm = this;
    }
}
