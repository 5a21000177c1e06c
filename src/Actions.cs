/*
 * Applies actions to the scene, whether they arrive from the server or are executed locally. Each
 * action has a NetworkMessage overload, registered as a client handler, that reads the typed
 * buffer and forwards it to the buffer overload, which does the work. Server code calls the buffer
 * overloads directly. Controllers are looked up by id in GameController.controllers, so an id that
 * isn't registered throws.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class Actions {
    public static void writeMessage(NetworkMessage message) {
        MessageBuffer mssg = message.ReadMessage<MessageBuffer>();
        writeMessage(mssg);
    }

    public static void writeMessage(MessageBuffer buffer) {
        Debug.Log(buffer.message);
    }

    public static void move(NetworkMessage message) {
        Debug.Log("NOOOO");
        MoveBuffer mssg = message.ReadMessage<MoveBuffer>();
        move(mssg);
    }

    public static void move(MoveBuffer buffer) {
        GameObject controller = GameController.controllers[buffer.id];
        Vector3 newPosition = new Vector3(buffer.position.x, buffer.position.y, -1);

        // The position is snapped only when it is more than 0.2 units off, and smaller differences
        // are left to the velocity set below. The z of -1 is fixed whatever data is sent.
        if ((controller.transform.localPosition - newPosition).magnitude > 0.2f) 
            controller.transform.localPosition = newPosition;
        
        controller.GetComponent<Rigidbody2D>().velocity = buffer.speed;
        controller.GetComponent<Rigidbody2D>().rotation = buffer.rotation;
    }

    public static void EVA(NetworkMessage message) {
        EVABuffer mssg = message.ReadMessage<EVABuffer>();
        EVA(mssg);
    }

    public static void EVA(EVABuffer buffer) {
        GameObject characterController = GameController.controllers[buffer.id];
        // The EVA object takes the character's position and z rotation, plus the velocity of the
        // ship collider found through the parent of the ship internals. It then replaces the
        // character under the same id.
        GameObject newController = GameController.instantiate(TemplateManager.getEVA(0), characterController.transform.position, characterController.transform.rotation.eulerAngles.z, characterController.GetComponent<CharController>().spaceShipInternals.transform.parent.FindChild("Collider").GetComponent<Rigidbody2D>().velocity);
        GameController.destroy(characterController);
        GameController.controllers[buffer.id] = newController;
    }
}
