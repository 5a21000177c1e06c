using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

public record View(float cameraX, float cameraY, string name, float x, float y, float rotation);

public class Player : IDisposable {
    public string folder = Directory.CreateTempSubdirectory().FullName;
    public List<string> printed = new List<string>();
    BlockingCollection<string> unread = new BlockingCollection<string>();
    Process process;

    public Player(string args = "") {
        process = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + args) {
            WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true
        });
        process.OutputDataReceived += (sender, e) => {
            lock (printed)
                printed.Add(e.Data);
            unread.Add(e.Data);
        };
        process.BeginOutputReadLine();
    }

    public static Player server() {
        Player server = new Player("-server");
        server.waitFor(() => server.log("logServer.txt").Contains("Server up"));
        return server;
    }

    public static Player client() {
        Player client = new Player();
        client.waitFor("Connected");
        return client;
    }

    public string log(string name) {
        string path = Path.Combine(folder, name);
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    public void waitFor(string line, int times = 1) {
        waitFor(() => {
            lock (printed)
                return printed.Count(printedLine => printedLine == line) >= times;
        });
    }

    public void waitFor(Func<bool> done) {
        for (int i = 0; i < 200 && !done(); i++)
            Thread.Sleep(50);
        Assert.True(done());
    }

    public View type(string lines) {
        process.StandardInput.WriteLine(lines);
        string camera = null, controller = null;
        foreach (string line in lines.Split('\n')) {
            do
                Assert.True(unread.TryTake(out camera, 10000));
            while (!camera.StartsWith("camera "));
            Assert.True(unread.TryTake(out controller, 10000));
        }
        string[] c = camera.Split(' '), p = controller.Split(' ');
        return new View(number(c[1]), number(c[2]), p[1], number(p[2]), number(p[3]), number(p[4]));
    }

    public View until(string line, Func<View, bool> done) {
        View view = type(line);
        for (int i = 0; i < 200 && !done(view); i++)
            view = type(line);
        Assert.True(done(view));
        return view;
    }

    static float number(string text) {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public void Dispose() {
        process.Kill(true);
        process.WaitForExit();
        Directory.Delete(folder, true);
    }
}
