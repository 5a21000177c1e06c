/*
 * Defines the network messages. Every message reports its message type through getID, which is
 * used when sending and for matching handlers. Action buffers travel from the server to clients,
 * and sendToAllAndExecute also applies them on the server through Actions. Request buffers travel
 * from clients to the server. Each Serialize writes fields in the same order its Deserialize reads
 * them, so changing one without the other corrupts the stream.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class Buffer : MessageBase {
    public abstract short getID();
}

public abstract class ActionBuffer : Buffer {
    public void sendToAll() {
        NetworkServer.SendToAll(getID(), this);
    }

    public abstract void sendToAllAndExecute();
}

public abstract class RequestBuffer : Buffer {
    public void sendToServer() {

        // Sending is skipped without error when the client is not connected, so requests made
        // before connecting are lost.
        if (NetworkManager.networkClient.isConnected)
            NetworkManager.networkClient.Send(getID(), this);
    }
}

public class MessageBuffer : ActionBuffer {
    public string message;

    public MessageBuffer() {
    }   

    public override short getID() {
        return PacketCode.Message;
    }

    public override void sendToAllAndExecute() {
        sendToAll();
        Actions.writeMessage(this);
    }

    public override void Serialize(NetworkWriter writer) {
        writer.Write(message);
    }

    public override void Deserialize(NetworkReader reader) {
        message = reader.ReadString();
    }
}

public class RequestMessageBuffer : RequestBuffer {
    public string message;

    public RequestMessageBuffer() {
    }

    public override short getID() {
        return PacketCode.RequestMessage;
    }

    public override void Serialize(NetworkWriter writer) {
        writer.Write(message);
    }

    public override void Deserialize(NetworkReader reader) {
        message = reader.ReadString();
    }
}

public class MoveBuffer : ActionBuffer {
    public int id;
    public Vector2 position;
    public Vector2 speed;
    public float rotation;

    public MoveBuffer() {
    }

    public override short getID() {
        return PacketCode.Move;
    }

    public override void sendToAllAndExecute() {
        sendToAll();
        Actions.move(this);
    }

    /// <summary>
    /// Used for moves a client requested. That client already applied the move locally, so it is
    /// skipped by connection id, and null slots in the connection list are skipped too. The server
    /// then applies the move itself.
    /// </summary>
    public void sendToNonOwnerAndExecute(int connectionID) {
        foreach (NetworkConnection connection in NetworkServer.connections) {
            if (connection == null || connection.connectionId == connectionID)
                continue;

            NetworkServer.SendToClient(connection.connectionId, getID(), this);
        }
        Actions.move(this);
    }

    public override void Serialize(NetworkWriter writer) {
        // Ids are written as packed unsigned integers, which take fewer bytes for small values. A
        // negative id keeps its value through the cast to uint and back.
        writer.WritePackedUInt32((uint)id);
        writer.Write(position);
        writer.Write(speed);
        writer.Write(rotation);
    }

    public override void Deserialize(NetworkReader reader) {
        id = (int)reader.ReadPackedUInt32();
        position = reader.ReadVector2();
        speed = reader.ReadVector2();
        rotation = reader.ReadSingle();
    }
}

public class RequestMoveBuffer : RequestBuffer {
    public int id;
    public Vector2 position;
    public Vector2 speed;
    public float rotation;

    public RequestMoveBuffer() {
    }

    public override short getID() {
        return PacketCode.RequestMove;
    }

    /// <summary>
    /// Same layout as MoveBuffer, so each field of a request maps directly onto the move that gets
    /// broadcast.
    /// </summary>
    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)id);
        writer.Write(position);
        writer.Write(speed);
        writer.Write(rotation);
    }

    public override void Deserialize(NetworkReader reader) {
        id = (int)reader.ReadPackedUInt32();
        position = reader.ReadVector2();
        speed = reader.ReadVector2();
        rotation = reader.ReadSingle();
    }
}

public class EVABuffer : ActionBuffer {
    public int id;

    public EVABuffer() {
    }

    public override short getID() {
        return PacketCode.EVA;
    }

    public override void sendToAllAndExecute() {
        sendToAll();
        Actions.EVA(this);
    }

    public override void Serialize(NetworkWriter writer) {
        // Only the controller id is sent, and every receiver looks the character up from that id.
        writer.WritePackedUInt32((uint)id);
    }

    public override void Deserialize(NetworkReader reader) {
        id = (int)reader.ReadPackedUInt32();
    }
}

public class RequestEVABuffer : RequestBuffer {
    public int id;

    public RequestEVABuffer() {
    }

    public override short getID() {
        return PacketCode.RequestEVA;
    }

    public override void Serialize(NetworkWriter writer) {
        writer.WritePackedUInt32((uint)id);
    }

    public override void Deserialize(NetworkReader reader) {
        id = (int)reader.ReadPackedUInt32();
    }
}
