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
        View walked = a.type("right\n");
        Assert.True(walked.x > 0);
        Assert.Equal(0, walked.rotation);
        Assert.Equal((walked.x, walked.y), (walked.cameraX, walked.cameraY));
        b.waitFor("NOOOO", 2);
        Assert.Equal(walked.x, b.type("").x, 0.2);
    }

    [Fact]
    public void eva() {
        using Player server = Player.server(), a = Player.client();
        View stood = a.type("right\n");
        a.type("space");
        View suit = a.until("", view => view.name == "eva0(Clone)");
        Assert.Equal((stood.x, stood.y), (suit.x, suit.y));
        Assert.Equal(stood.x, server.until("", view => view.name == "eva0(Clone)").x, 0.2);
    }

    [Fact]
    public void flyInEva() {
        using Player server = Player.server(), a = Player.client();
        a.type("space");
        a.until("", view => view.name == "eva0(Clone)");
        Assert.Equal(90, a.until("up", view => view.y > 0.1).rotation);
        server.until("", view => view.y > 0.1);
    }

    [Fact]
    public void reenter() {
        using Player server = Player.server(), a = Player.client();
        a.type("space");
        a.until("", view => view.name == "eva0(Clone)");
        a.type("space");
        Assert.Equal("char0(Clone)", a.type("").name);
        a.until("right\n", view => view.x > 0.5);
        a.type("space");
        a.until("", view => view.name == "eva0(Clone)");
        a.until("up", view => view.y > 3.5);
        a.type("space");
        Assert.Equal("eva0(Clone)", a.type("").name);
    }

    [Fact]
    public void reenterOverTwoShips() {
        GameController.mainCamera = new GameObject("Main Camera");
        GameObject templates = new GameObject("Templates");
        child(child(templates, "Characters"), "char0");
        child(child(templates, "EVAs"), "eva0");
        TemplateManager.init(templates.transform);
        GameObject[] ships = { new GameObject("Ship"), new GameObject("Ship") };
        foreach (GameObject ship in ships) {
            ship.AddComponent<LargeSpaceShip>();
            child(ship, "Collider").AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-1, -1), new Vector2(1, -1), new Vector2(0, 1) };
            child(child(ship, "Internals"), "Characters");
        }
        GameObject suit = new GameObject("eva0(Clone)");
        suit.AddComponent<EVAController>();
        suit.AddComponent<Rigidbody2D>();
        Input.keysDown.Add("space");
        Engine.Frame();
        Assert.Single(ships, ship => ship.transform.FindChild("Internals/Characters/char0(Clone)") != null);
    }

    static GameObject child(GameObject parent, string name) {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent.transform);
        return obj;
    }

    [Fact]
    public void console() {
        using Player server = Player.server(), a = Player.client();
        a.type("e");
        View at = a.until("right\n", view => view.x > 1.7);
        a.type("e");
        View flying = a.until("up", view => view.x > at.x + 0.3);
        Assert.Equal((at.y, 0f), (flying.y, flying.rotation));
        a.type("e");
        Assert.Equal(90, a.until("up", view => view.y > 0.3).rotation);
    }

    [Fact]
    public void pilot() {
        using Player server = Player.server(), a = Player.client();
        a.until("right\n", view => view.x > 1.7);
        View seated = a.type("e");
        a.until("left\n", view => view.rotation > 5 && view.rotation < 90);
        View flown = a.until("up", view => view.cameraX > 0.3);
        Assert.InRange(flown.cameraY, 0.01, flown.cameraX);
        Assert.Equal(seated.x, new Vector2(flown.x - flown.cameraX, flown.y - flown.cameraY).magnitude, 0.05);
    }

    [Fact]
    public void valueHolders() {
        Triple<int, string, Tuple<float, bool>> triple = new Triple<int, string, Tuple<float, bool>>(1, "a", new Tuple<float, bool>(2, true));
        triple._2 = "b";
        Assert.Equal((1, "b", 2f, true), (triple._1, triple._2, triple._3._1, triple._3._2));
    }
}
