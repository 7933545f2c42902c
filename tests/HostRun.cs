using System.IO;
using System.Linq;
using Example;

namespace Tests
{
    // Runs the host as a user would, one command a line, and keeps what it prints.
    sealed class HostRun
    {
        readonly StringWriter output = new StringWriter();
        readonly Host host;

        public HostRun(params string[] lines)
        {
            host = new Host(output);
            Do(lines);
        }

        // Runs the commands and gives what they printed.
        public string Do(params string[] lines)
        {
            output.GetStringBuilder().Clear();
            foreach (string line in lines)
                host.Execute(line);
            return output.ToString();
        }

        public string Show() => Do("show");

        public bool Quit => host.Quit;

        public static string SignIn(string user) => "call fireBaseManager InitializeFirebase " + user + " 2";
    }
}
