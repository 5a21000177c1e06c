/*
 * Base for controllers on ship modules. Start finds the ship two parents up and the Rigidbody2D of
 * its Collider child, which subclasses use to steer the ship.
 */
using UnityEngine;

public abstract class ModuleController : MonoBehaviour {

    protected GameObject spaceShip;
    protected GameObject spaceShipCollider;
    protected Rigidbody2D spaceShipColliderRigidbody2d;
    protected CharController charController;

    private void Start() {
        spaceShip = gameObject.transform.parent.parent.gameObject;
        spaceShipCollider = spaceShip.transform.FindChild("Collider").gameObject;
        spaceShipColliderRigidbody2d = spaceShipCollider.GetComponent<Rigidbody2D>();
    }

    public void setCharController(CharController newCharController) {
        charController = newCharController;
    }
}
