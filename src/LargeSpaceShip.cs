/*
 * Registers the ship in GameController.largeSpaceShips, which EVA re-entry searches.
 */
using UnityEngine;

public class LargeSpaceShip : SpaceShip {

    private void Start() {
        GameController.largeSpaceShips.Add(gameObject);
    }

    private void Update() {}
}
