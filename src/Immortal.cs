/*
 * Starts logging and networking once and keeps this object across scene loads.
 */
using UnityEngine;

public class Immortal : MonoBehaviour {

    void Start() {
        Log.reset();
        NetworkManager.initConnection();
        DontDestroyOnLoad(this);
    }

    void Update() {
    }
}
