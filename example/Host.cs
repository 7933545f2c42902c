/*
 * The host's own side: the devices of a run, each one copy of the game on one phone, loaded in an
 * AssemblyLoadContext of its own (the game's assembly and this one's scene code), all sharing the
 * room server and one clock. It runs wait and device itself and hands every other command to the
 * current device, then runs one frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace Example
{
    public sealed class Host
    {
        const int FramesPerSecond = 60;
        readonly TextWriter output;
        readonly PhotonServer.Server server = new PhotonServer.Server();
        readonly Dictionary<string, DeviceContext> devices = new Dictionary<string, DeviceContext>();
        DeviceContext current;
        long frames;

        public bool Quit { get; private set; }

        public Host(TextWriter output)
        {
            this.output = output;
            Execute("device 1");
        }

        public void Execute(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            if (words[0] == "wait")
            {
                long end = frames + (long)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) * FramesPerSecond);
                while (frames < end && !Quit)
                    Frame();
                return;
            }
            if (words[0] == "device")
            {
                if (!devices.TryGetValue(words[1], out current))
                    devices[words[1]] = current = new DeviceContext(this, words[1]);
            }
            else if (words[0] != "")
                current.command(line);
            Frame();
        }

        void Frame()
        {
            frames++;
            foreach (var device in devices.Values)
                device.frame((double)frames / FramesPerSecond);
        }

        sealed class DeviceContext : AssemblyLoadContext
        {
            static readonly string folder = Path.GetDirectoryName(typeof(Host).Assembly.Location);
            internal readonly Action<string> command;
            internal readonly Action<double> frame;

            internal DeviceContext(Host host, string name) : base("device " + name)
            {
                Type device = LoadFromAssemblyName(typeof(Host).Assembly.GetName()).GetType("Example.Device");
                Action<string> log = text => host.output.WriteLine(host.devices.Count > 1 ? name + ": " + text : text);
                Action quit = () => host.Quit = true;
                device.GetMethod("Open").Invoke(null, new object[] { host.server, log, quit });
                command = device.GetMethod("Command").CreateDelegate<Action<string>>();
                frame = device.GetMethod("Frame").CreateDelegate<Action<double>>();
            }

            // The game and the scene code get a copy each; the room server and the framework are
            // shared.
            protected override Assembly Load(AssemblyName name) =>
                name.Name == "Game" || name.Name == typeof(Host).Assembly.GetName().Name
                    ? LoadFromAssemblyPath(Path.Combine(folder, name.Name + ".dll")) : null;
        }
    }
}
