// Stands in for Unity's networking (UnityEngine.Networking): a small working replacement over TCP on this machine.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine.Networking {
    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public class MsgType {
        public const short Connect = 32;
    }

    public abstract class MessageBase {
        public virtual void Serialize(NetworkWriter writer) {
        }

        public virtual void Deserialize(NetworkReader reader) {
        }
    }

    public class NetworkWriter {
        internal MemoryStream stream = new MemoryStream();
        BinaryWriter writer;

        public NetworkWriter() {
            writer = new BinaryWriter(stream);
        }

        public void Write(string value) {
            writer.Write(value);
        }

        public void Write(float value) {
            writer.Write(value);
        }

        public void WritePackedUInt32(uint value) {
            writer.Write7BitEncodedInt((int)value);
        }

        public void Write(Vector2 value) {
            writer.Write(value.x);
            writer.Write(value.y);
        }
    }

    public class NetworkReader {
        BinaryReader reader;

        internal NetworkReader(byte[] data) {
            reader = new BinaryReader(new MemoryStream(data));
        }

        public string ReadString() {
            return reader.ReadString();
        }

        public float ReadSingle() {
            return reader.ReadSingle();
        }

        public uint ReadPackedUInt32() {
            return (uint)reader.Read7BitEncodedInt();
        }

        public Vector2 ReadVector2() {
            return new Vector2(reader.ReadSingle(), reader.ReadSingle());
        }
    }

    public class NetworkMessage {
        public NetworkConnection conn;
        internal NetworkReader reader;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new() {
            TMsg message = new TMsg();
            message.Deserialize(reader);
            return message;
        }
    }

    public class NetworkConnection {
        static ConcurrentQueue<Action> received = new ConcurrentQueue<Action>();
        public int connectionId;
        internal bool isReady;
        Stream stream;
        Dictionary<short, NetworkMessageDelegate> handlers;

        internal NetworkConnection(int connectionId, TcpClient client, Dictionary<short, NetworkMessageDelegate> handlers, Action<NetworkConnection> linked) {
            this.connectionId = connectionId;
            this.handlers = handlers;
            stream = client.GetStream();
            received.Enqueue(() => {
                linked(this);
                handle(MsgType.Connect, new byte[0]);
            });
            Task.Run(receive);
        }

        void receive() {
            BinaryReader reader = new BinaryReader(stream);
            try {
                while (true) {
                    short msgType = reader.ReadInt16();
                    byte[] data = reader.ReadBytes(reader.ReadInt32());
                    received.Enqueue(() => handle(msgType, data));
                }
            } catch (IOException) {
            }
        }

        void handle(short msgType, byte[] data) {
            NetworkMessageDelegate handler;
            if (handlers.TryGetValue(msgType, out handler))
                handler(new NetworkMessage { conn = this, reader = new NetworkReader(data) });
        }

        internal static void receiveAll() {
            Action action;
            while (received.TryDequeue(out action)) {
                try {
                    action();
                } catch (Exception e) {
                    Console.WriteLine(e);
                }
            }
        }

        internal bool Send(short msgType, MessageBase msg) {
            NetworkWriter writer = new NetworkWriter();
            msg.Serialize(writer);
            MemoryStream packet = new MemoryStream();
            BinaryWriter header = new BinaryWriter(packet);
            header.Write(msgType);
            header.Write((int)writer.stream.Length);
            writer.stream.WriteTo(packet);
            try {
                packet.WriteTo(stream);
                return true;
            } catch (IOException) {
                return false;
            }
        }
    }

    public static class NetworkServer {
        static Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
        public static List<NetworkConnection> connections = new List<NetworkConnection>();

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) {
            handlers[msgType] = handler;
        }

        public static bool Listen(int serverPort) {
            TcpListener listener = new TcpListener(IPAddress.Loopback, serverPort);
            try {
                listener.Start();
            } catch (SocketException) {
                return false;
            }
            Task.Run(() => {
                for (int id = 1; ; id++)
                    new NetworkConnection(id, listener.AcceptTcpClient(), handlers, connections.Add);
            });
            return true;
        }

        public static void SendToAll(short msgType, MessageBase msg) {
            foreach (NetworkConnection connection in connections)
                connection.Send(msgType, msg);
        }

        public static void SendToClient(int connectionId, short msgType, MessageBase msg) {
            connections.Find(connection => connection.connectionId == connectionId).Send(msgType, msg);
        }

        public static void SetClientReady(NetworkConnection conn) {
            conn.isReady = true;
        }
    }

    public class NetworkClient {
        Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();
        NetworkConnection connection;

        public bool isConnected {
            get { return connection != null; }
        }

        public void RegisterHandler(short msgType, NetworkMessageDelegate handler) {
            handlers[msgType] = handler;
        }

        public void Connect(string serverIp, int serverPort) {
            Task.Run(() => {
                try {
                    new NetworkConnection(0, new TcpClient(serverIp, serverPort), handlers, linked => connection = linked);
                } catch (SocketException) {
                }
            });
        }

        public bool Send(short msgType, MessageBase msg) {
            return connection.Send(msgType, msg);
        }
    }
}
