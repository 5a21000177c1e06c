/*
 * Entry points for player actions. Each action has a server handler that unpacks a request and
 * calls the shared method. When running as the server, that method broadcasts and applies an
 * action buffer; otherwise it wraps the data in a request for the server. The client applies moves
 * locally at once, while messages and EVA wait for the server's broadcast.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class Requests {
    public static void sendMessage(NetworkMessage message) {
        RequestMessageBuffer mssg = message.ReadMessage<RequestMessageBuffer>();
        sendMessage(mssg.message);
    }

    public static void sendMessage(string message) {
        if (NetworkManager.isServer()) {
            MessageBuffer mssg = new MessageBuffer();
            mssg.message = message;
            mssg.sendToAllAndExecute();
        } else {
            RequestMessageBuffer mssg = new RequestMessageBuffer();
            mssg.message = message;
            mssg.sendToServer();
        }
    }

    public static void move(NetworkMessage message) {
        RequestMoveBuffer mssg = message.ReadMessage<RequestMoveBuffer>();
        // The sender's connection id is kept so the broadcast skips the client that already
        // applied this move.
        move(mssg.id, mssg.position, mssg.speed, mssg.rotation, message.conn.connectionId);
    }

    public static void move(GameObject obj) {
        move(obj.GetComponent<Controller>().id, new Vector2(obj.transform.localPosition.x, obj.transform.localPosition.y), obj.GetComponent<Rigidbody2D>().velocity, obj.GetComponent<Rigidbody2D>().rotation);
    }

    private static void move(int id, Vector2 position, Vector2 speed, float rotation, int connectionID = -1) {
        MoveBuffer bfr = new MoveBuffer();
        bfr.id = id;
        bfr.position = position;
        bfr.speed = speed;
        bfr.rotation = rotation;

        if (NetworkManager.isServer()) {
            // When the move starts on the server itself rather than from a client request, the
            // default connection id of -1 is passed.
            bfr.sendToNonOwnerAndExecute(connectionID);
        } else {
            RequestMoveBuffer rbfr = new RequestMoveBuffer();
            rbfr.id = id;
            rbfr.position = position;
            rbfr.speed = speed;
            rbfr.rotation = rotation;
            rbfr.sendToServer();
            // The client applies its own move without waiting for the round trip.
            Actions.move(bfr);
        }
    }

    public static void EVA(NetworkMessage message) {
        RequestEVABuffer mssg = message.ReadMessage<RequestEVABuffer>();
        EVA(mssg.id);
    }

    public static void EVA(int id) {
        if (NetworkManager.isServer()) {
            EVABuffer bfr = new EVABuffer();
            bfr.id = id;
            bfr.sendToAllAndExecute();
        }
        else {
            RequestEVABuffer bfr = new RequestEVABuffer();
            bfr.id = id;
            bfr.sendToServer();
        }
    }
    
}
