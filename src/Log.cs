/*
 * Writes plain-text log lines to a file whose name depends on whether the program runs as server
 * or client.
 */
using System.IO;
using UnityEngine;

public abstract class Log {

    static string path = NetworkManager.isServer() ? "logServer.txt" : "logClient.txt";

    public static void reset() {
        File.Delete(path);
    }

    public static void append(string message) {
        File.AppendAllText(path, message + "\n");
    }
}
