/*
 * Empty base for ship components such as LargeSpaceShip.
 */
using UnityEngine;

public abstract class SpaceShip : MonoBehaviour {

    private void Start() {}

    private void Update() {}
}
