using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

// Runs the example program (`dotnet run --project example`'s build) on a fresh preferences folder,
// feeds it commands and returns what it printed.
public class GameRun : IDisposable
{
    public readonly string PrefsFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();
    string clock;
    static readonly Lazy<int> ClosedPort = new Lazy<int>(() =>
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    });

    public GameRun()
    {
        Directory.CreateDirectory(PrefsFolder);
    }

    // Saves preferences before the game starts, as an earlier session of the game would have (the prefs file:
    // key -> [type, text]; written here, not through PlayerPrefs, which the in-process tests use meanwhile).
    public GameRun Prefs(params object[] keysAndValues)
    {
        Dictionary<string, string[]> prefs = new Dictionary<string, string[]>();
        for (int i = 0; i < keysAndValues.Length; i += 2)
        {
            object value = keysAndValues[i + 1];
            string type = value is int ? "int" : value is float ? "float" : "string";
            prefs[(string)keysAndValues[i]] = new[] { type, Convert.ToString(value, CultureInfo.InvariantCulture) };
        }
        File.WriteAllText(Path.Combine(PrefsFolder, "playerprefs.json"), JsonSerializer.Serialize(prefs));
        return this;
    }

    public string Run(params string[] commands)
    {
        string program = Path.Combine(AppContext.BaseDirectory, "Example.dll");
        ProcessStartInfo start = new ProcessStartInfo(clock == null ? "dotnet" : "faketime", clock == null ? new[] { program } : new[] { clock, "dotnet", program });
        start.RedirectStandardInput = start.RedirectStandardOutput = true;
        start.Environment["GAME_PREFS_DIR"] = PrefsFolder;
        // Offline unless Internet(): the proxy is a port on this machine that nobody answers.
        start.Environment["http_proxy"] = "http://127.0.0.1:" + ClosedPort.Value;
        foreach (KeyValuePair<string, string> pair in Environment)
        {
            start.Environment[pair.Key] = pair.Value;
        }
        using Process process = Process.Start(start);
        Task<string> output = process.StandardOutput.ReadToEndAsync();
        foreach (string command in commands)
        {
            process.StandardInput.WriteLine(command);
        }
        process.StandardInput.Close();
        if (!process.WaitForExit(120000))
        {
            process.Kill();
        }
        return output.Result;
    }

    // Starts the device's clock at that local time (libfaketime), e.g. "2026-12-13 23:59:50".
    public GameRun Clock(string localTime)
    {
        clock = localTime;
        return this;
    }

    // A responder on this machine that answers every proxied request with 200, so the game has "internet".
    public GameRun Internet()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                using TcpClient client = listener.AcceptTcpClient();
                NetworkStream stream = client.GetStream();
                byte[] buffer = new byte[4096];
                stream.Read(buffer, 0, buffer.Length);
                byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                stream.Write(answer, 0, answer.Length);
            }
        }) { IsBackground = true }.Start();
        Environment["http_proxy"] = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        return this;
    }

    public void Dispose()
    {
        Directory.Delete(PrefsFolder, true);
    }
}
