// Plays Unity's part: builds the scene that the scripts look up and runs its frames, taking keys from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;

GameObject camera = new GameObject("Main Camera");
GameObject game = new GameObject("Game");
GameController gameController = game.AddComponent<GameController>();
game.AddComponent<Immortal>();
GameObject ship = new GameObject("Ship");
ship.AddComponent<LargeSpaceShip>();
GameObject hull = child(ship, "Collider");
hull.AddComponent<SpaceShipCollider>();
hull.AddComponent<Rigidbody2D>();
hull.AddComponent<PolygonCollider2D>().points = box(3);
GameObject internals = child(ship, "Internals");
addChar(child(internals, "Characters"), "char");
GameObject command = child(internals, "Command");
command.AddComponent<CommandController>().enabled = false;
GameObject console = child(command, "Console");
console.layer = 14;
console.transform.localPosition = new Vector3(2, 0);
PolygonCollider2D trigger = console.AddComponent<PolygonCollider2D>();
trigger.points = box(0.5f);
trigger.isTrigger = true;
GameObject templates = new GameObject("Templates");
addChar(child(templates, "Characters"), "char0");
GameObject eva = child(child(templates, "EVAs"), "eva0");
eva.AddComponent<EVAController>();
eva.AddComponent<Rigidbody2D>();
templates.SetActive(false);
gameController.mainCameraNonStatic = camera;
gameController.templates = templates.transform;

ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
new Thread(() => {
    string typed;
    while ((typed = Console.ReadLine()) != null)
        lines.Enqueue(typed);
}).Start();
while (true) {
    bool typedLine = lines.TryDequeue(out string line);
    if (typedLine)
        type(line);
    Engine.Frame();
    if (typedLine)
        show();
    Thread.Sleep(20);
}

GameObject child(GameObject parent, string name) {
    GameObject obj = new GameObject(name);
    obj.transform.SetParent(parent.transform);
    return obj;
}

void addChar(GameObject parent, string name) {
    GameObject character = child(parent, name);
    character.AddComponent<CharController>().spaceShipInternals = internals;
    character.AddComponent<Rigidbody2D>();
}

Vector2[] box(float size) {
    return new[] { new Vector2(-size, -size), new Vector2(size, -size), new Vector2(size, size), new Vector2(-size, size) };
}

void type(string line) {
    bool say = line.StartsWith("say ");
    if (say)
        Requests.sendMessage(line.Substring(4));
    string[] keys = say ? new string[0] : line.Split(' ');
    Input.axes["Horizontal"] = (keys.Contains("right") ? 1 : 0) - (keys.Contains("left") ? 1 : 0);
    Input.axes["Vertical"] = (keys.Contains("up") ? 1 : 0) - (keys.Contains("down") ? 1 : 0);
    Input.keysDown.UnionWith(keys.Intersect(new[] { "space", "e" }));
}

void show() {
    Console.WriteLine("camera " + place(GameController.mainCamera.transform));
    foreach (KeyValuePair<int, GameObject> controller in GameController.controllers)
        Console.WriteLine(controller.Key + " " + controller.Value.name + " " + place(controller.Value.transform));
}

string place(Transform transform) {
    return FormattableString.Invariant($"{transform.position.x:F2} {transform.position.y:F2} {transform.rotation.eulerAngles.z:F2}");
}
