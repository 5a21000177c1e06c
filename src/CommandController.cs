/*
 * Flies the ship from a command module. Horizontal input applies torque, vertical input adds
 * thrust along the ship's heading and the camera follows. E returns control to the character given
 * through setCharController, which must have been called first.
 */
using UnityEngine;

public class CommandController : ModuleController {

    void Update() {
        spaceShipColliderRigidbody2d.AddTorque(-Input.GetAxis("Horizontal"));
        Vector2 newSpeed = new Vector2(Input.GetAxis("Vertical") * 0.1f, 0).Rotate(spaceShipCollider.transform.rotation.eulerAngles.z);

        if (newSpeed.magnitude > Mathf.Epsilon) {
            spaceShipColliderRigidbody2d.velocity += newSpeed;
        }

        GameController.mainCamera.transform.position = new Vector3(transform.position.x, transform.position.y, GameController.mainCamera.transform.position.z);

        if (Input.GetKeyDown("e")) {
            enabled = false;
            charController.enabled = true;
        }
    }
}
