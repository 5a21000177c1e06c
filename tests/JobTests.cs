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

    [Fact]
    public void chat() {
        using Player server = Player.server(), a = Player.client(), b = Player.client();
        server.waitFor("Client Connected", 2);
        a.type("say hello");
        server.waitFor("hello");
        a.waitFor("hello");
        b.waitFor("hello");
    }

    [Fact]
    public void walk() {
        using Player server = Player.server(), a = Player.client(), b = Player.client();
        server.waitFor("Client Connected", 2);
        a.type("right");
        View walked = a.type("");
        Assert.True(walked.x > 0);
        Assert.Equal(0, walked.rotation);
        Assert.Equal((walked.x, walked.y), (walked.cameraX, walked.cameraY));
        b.waitFor("NOOOO", 2);
        Assert.Equal(walked.x, b.type("").x, 0.2);
    }

    [Fact]
    public void eva() {
        using Player server = Player.server(), a = Player.client();
        a.type("right");
        View stood = a.type("");
        a.type("space");
        View suit = a.until("", view => view.name == "eva0(Clone)");
        Assert.Equal((stood.x, stood.y), (suit.x, suit.y));
        Assert.Equal(stood.x, server.until("", view => view.name == "eva0(Clone)").x, 0.2);
    }
}
