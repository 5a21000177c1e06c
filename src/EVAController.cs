/*
 * Moves a character floating outside a ship. Input accelerates it relative to the camera's
 * rotation, velocity builds up across frames, and each change is sent as a move. Space re-enters
 * the first large ship whose collider polygon contains the character, replacing it with a
 * character template parented under that ship's internals.
 */
using UnityEngine;

public class EVAController : Controller {

    private Rigidbody2D rigidbody2d;

    void Start() {
        rigidbody2d = GetComponent<Rigidbody2D>();
    }

    void Update() {
        GameController.mainCamera.transform.position = new Vector3(transform.position.x, transform.position.y, GameController.mainCamera.transform.position.z);

        Vector2 newSpeed = new Vector2(Input.GetAxis("Horizontal") * 0.05f,
                                   Input.GetAxis("Vertical") * 0.05f);

        if (newSpeed.magnitude > Mathf.Epsilon) {
            rigidbody2d.velocity += newSpeed.Rotate(GameController.mainCamera.transform.rotation.eulerAngles.z);
            // The object turns to face its current velocity, not the input direction.
            transform.rotation = Quaternion.AngleAxis(rigidbody2d.velocity.ToAngle(), Vector3.forward);
            Requests.move(gameObject);
        }

        if (Input.GetKeyDown("space")) {
            foreach (GameObject large in GameController.largeSpaceShips) {
                if (large.transform.FindChild("Collider").GetComponent<PolygonCollider2D>().OverlapPoint(new Vector2(transform.position.x, transform.position.y))) {
                    GameObject charac = GameController.instantiate(TemplateManager.getChar(0), transform.position, transform.rotation.eulerAngles.z);
                    charac.transform.SetParent(large.transform.FindChild("Internals/Characters"));
                    Destroy(gameObject);
                    break;
                }
            }
        }
    }
}
