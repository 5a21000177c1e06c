/*
 * Holds scene-wide state in static fields that are filled in Awake, and wraps object creation and
 * destruction for the other classes.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour {

    public static List<GameObject> largeSpaceShips = new List<GameObject>();
    public static Dictionary<int, GameObject> controllers = new Dictionary<int, GameObject>();
    public GameObject mainCameraNonStatic;
    public static GameObject mainCamera;
    public Transform templates;
    
    void Awake() {
        initStaticVar();
        TemplateManager.init(templates);
    }

    void Update() {
    }

    void initStaticVar() {
        mainCamera = mainCameraNonStatic;
    }

    /// <summary>
    /// The object is placed at z 0 with identity rotation, then turned about z. Velocity is applied
    /// only when it is nonzero, so with the default zero vector a template without a Rigidbody2D
    /// still works.
    /// </summary>
    public static GameObject instantiate(GameObject original, Vector2 position, float rotation = 0, Vector2 velocity = new Vector2()) {
        GameObject obj = Instantiate(original, new Vector3(position.x, position.y), Quaternion.identity);
        obj.transform.Rotate(0, 0, rotation);

        if (velocity.magnitude > 0) {
            obj.GetComponent<Rigidbody2D>().velocity = velocity;
        }

        return obj;
    }

    public static void destroy(GameObject obj) {
        Destroy(obj);
    }
}
