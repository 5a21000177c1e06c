using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
    [Fact]
    public void serverStarts() {
        using Player server = Player.server();
        Assert.Equal("Server up\n", server.log("logServer.txt"));
    }

    [Fact]
    public void clientJoins() {
        using Player server = Player.server();
        StringWriter printed = new StringWriter();
        System.Console.SetOut(printed);
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        new GameObject("Game").AddComponent<Immortal>();
        server.waitFor(() => {
            Engine.Frame();
            return NetworkManager.isConnectedToServer();
        });
        Assert.Equal("Connected\n", printed.ToString());
        Assert.Equal("Client connected\n", File.ReadAllText("logClient.txt"));
        server.waitFor("Client Connected");
        Assert.Equal("Server up\nClient connected\n", server.log("logServer.txt"));
    }

    [Fact]
    public void clientRunsWithoutServer() {
        using Player client = new Player();
        client.type("say hello");
        Assert.Equal("char", client.type("").name);
        Assert.DoesNotContain("hello", client.printed);
        Assert.Equal("", client.log("logClient.txt"));
    }
}
