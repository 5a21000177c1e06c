/*
 * Drives a walking character inside a ship. Each frame it keeps the camera on the character and
 * aligned with the ship internals. On clients it then turns input into a velocity relative to the
 * ship and sends a move request when that velocity changes. Space requests EVA, and E hands
 * control to the first nearby module controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharController : Controller {

    public GameObject spaceShipInternals;
    private Rigidbody2D rigidbody2d;
    /// <summary>
    /// Colliders on layer 14 that currently overlap this character, kept in entry order by the
    /// trigger callbacks.
    /// </summary>
    private List<GameObject> closeControllers = new List<GameObject>();
    private Vector2 oldVelocity = Vector2.zero;

    private void Start() {
        rigidbody2d = GetComponent<Rigidbody2D>();
        GameController.controllers[id] = gameObject;
    }

    private void Update() {
        GameController.mainCamera.transform.position = new Vector3(transform.position.x, transform.position.y, GameController.mainCamera.transform.position.z);
        GameController.mainCamera.transform.rotation = spaceShipInternals.transform.rotation;

        if (NetworkManager.isServer())
            return;

        // Velocity is reset every frame, so the character stops as soon as input ends. Input is
        // scaled by 5 and rotated by the ship's angle: with the ship at 90 degrees, pressing right
        // gives (5,0), which moves along (0,5) in world space.
        rigidbody2d.velocity = Vector2.zero;
        Vector2 newSpeed = new Vector2(Input.GetAxis("Horizontal") * 5,
                                   Input.GetAxis("Vertical") * 5);

        if (newSpeed.magnitude > Mathf.Epsilon) {
            rigidbody2d.velocity += newSpeed.Rotate(spaceShipInternals.transform.rotation.eulerAngles.z);
            transform.localRotation = Quaternion.AngleAxis(newSpeed.ToAngle(), Vector3.forward);
        }

        // Only changes are sent, so moving steadily or standing still sends nothing after the
        // first request.
        if (rigidbody2d.velocity != oldVelocity) {
            Requests.move(gameObject);
            oldVelocity = rigidbody2d.velocity;
        }

        if (Input.GetKeyDown("space")) {
            Requests.EVA(id);
        }

        if (Input.GetKeyDown("e")) {
            if (closeControllers.Count > 0) {
                // The module receives this controller so it can enable it again when control is
                // handed back.
                enabled = false;
                closeControllers[0].transform.parent.gameObject.GetComponent<ModuleController>().setCharController(this);
                closeControllers[0].transform.parent.gameObject.GetComponent<ModuleController>().enabled = true;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider) {
        if (collider.gameObject.layer == 14) {
            closeControllers.Add(collider.gameObject);
        }
    }

    void OnTriggerExit2D(Collider2D collider) {
        if (collider.gameObject.layer == 14) {
            closeControllers.Remove(collider.gameObject);
        }
    }
}
