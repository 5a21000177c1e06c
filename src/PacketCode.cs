/*
 * Message type codes: 1xx and 2xx are actions sent from server to client, and 3xx are requests
 * sent from client to server.
 */
using UnityEngine;

public class PacketCode {
    public const short Message = 100;
    public const short Move = 200;
    public const short EVA = 201;

    public const short RequestMessage = 300;
    public const short RequestMove = 301;
    public const short RequestEVA = 302;
}
