/*
 * Sets up networking in one of two modes, chosen by the -server command-line argument. The server
 * registers handlers for request codes and listens. The client registers handlers for action codes
 * and connects, so requests flow to the server and actions flow back. initConnection must run
 * before any buffer is sent.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class NetworkManager {

    private static bool isAServer = System.Array.IndexOf(System.Environment.GetCommandLineArgs(), "-server") >= 0;
    private static bool connectedToServer = false;
    public static NetworkClient networkClient;

    public static void initConnection() {

        if (isAServer) {
            NetworkServer.RegisterHandler(MsgType.Connect, onConnected);
            NetworkServer.RegisterHandler(PacketCode.RequestMessage, Requests.sendMessage);
            NetworkServer.RegisterHandler(PacketCode.RequestMove, Requests.move);
            NetworkServer.RegisterHandler(PacketCode.RequestEVA, Requests.EVA);
            NetworkServer.Listen(21343);
            Log.append("Server up");
        }
        else {
            networkClient = new NetworkClient();
            networkClient.RegisterHandler(MsgType.Connect, onConnected);
            networkClient.RegisterHandler(PacketCode.Message, Actions.writeMessage);
            networkClient.RegisterHandler(PacketCode.Move, Actions.move);
            networkClient.RegisterHandler(PacketCode.EVA, Actions.EVA);
            // The client connects to the local machine on the same port the server listens on.
            networkClient.Connect("127.0.0.1", 21343);
        }
        
    }

    public static void onConnected(NetworkMessage message) {
        if (isAServer) {
            Log.append("Client connected");
            Debug.Log("Client Connected");
            // On each new connection, every non-null connection is marked ready, including those
            // that are already ready.
            foreach (NetworkConnection conn in NetworkServer.connections) {
                if (conn == null)
                    continue;
                NetworkServer.SetClientReady(conn);
            }
        }
        else {
            connectedToServer = true;
            Log.append("Client connected");
            Debug.Log("Connected");
        }
    }

    public static bool isServer() {
        return isAServer;
    }

    public static bool isConnectedToServer() {
        return connectedToServer;
    }
}
