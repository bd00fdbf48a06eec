using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using WixCustomActions;
using WixToolset.Dtf.WindowsInstaller;

// Runs the MSI's uninstall custom actions as Windows Installer would: each gets a Session whose log goes to the console.
// The settings file points the API and the metrics endpoint at a listener on 127.0.0.1 that stands for both servers.
class Program
{
    static void Main()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var baseUrl = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
        probe.Stop();

        var dataFolder = Path.Combine(Path.GetTempPath(), "UninstallActions");
        Directory.CreateDirectory(dataFolder);
        Environment.SetEnvironmentVariable("PRITENODataFolder", dataFolder);
        File.WriteAllText(Path.Combine(dataFolder, "wordaddin.settings"),
            $"{{ \"ApiBasePath\": \"{baseUrl}\", \"MetricsTrackUrl\": \"{baseUrl}v2/track\", \"SessionId\": 1, \"SessionName\": \"example\" }}");

        using (var server = new HttpListener())
        {
            server.Prefixes.Add(baseUrl);
            server.Start();
            Task.Run(() => Serve(server));

            var session = new Session(Console.Out);
            Console.WriteLine("TrackUninstall: " + CustomActions.TrackUninstall(session));
            Console.WriteLine("UninstallAllUsers: " + CustomActions.UninstallAllUsers(session));
        }

        using (var lm32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
        using (var run = lm32.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"))
        {
            foreach (var name in run.GetValueNames())
                Console.WriteLine($"Run\\{name} = {run.GetValue(name, null, RegistryValueOptions.DoNotExpandEnvironmentNames)}");
        }
    }

    static void Serve(HttpListener server)
    {
        while (server.IsListening)
        {
            var context = server.GetContext();
            string body;
            using (var reader = new StreamReader(context.Request.InputStream))
                body = reader.ReadToEnd();
            Console.WriteLine($"server: {context.Request.HttpMethod} {context.Request.Url.AbsolutePath} {body}");

            var answer = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/api/Auth/UserDetails" ? "{\"id\": 123}" : "{}");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }
}
