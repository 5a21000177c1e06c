/*
 * Each frame copies the collider's world position and rotation onto the sibling Internals object,
 * so the internals follow the physics body.
 */
using UnityEngine;

public class SpaceShipCollider : MonoBehaviour {

    Transform internals;

	void Start () {
        internals = transform.parent.FindChild("Internals");
    }
	
	void Update () {
        internals.position = transform.position;
        internals.rotation = transform.rotation;
	}
}
