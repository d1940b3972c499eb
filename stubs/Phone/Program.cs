// The phone program: `dotnet run --project stubs/Phone` starts Master Line as the phone does;
// `--control <type>` hosts one new library control on an empty page. It prints the screen, then
// reads one typed command a line (tap, text, key, open, back, wait, deactivate, activate, screen, quit).
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Phone;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            PhoneOutput.Shown += text => Console.WriteLine("!! " + text);
            var host = new PhoneHost();
            if (args.Length >= 2 && args[0] == "--control")
            {
                var library = typeof(CALSARIO.Library.Extensions).Assembly;
                var type = library.GetTypes().FirstOrDefault(t => (t.FullName == args[1] || t.Name == args[1]) && typeof(System.Windows.UIElement).IsAssignableFrom(t));
                if (type == null)
                {
                    Console.Error.WriteLine("No library control named " + args[1]);
                    return 2;
                }
                host.StartControl(type);
            }
            else
                host.Start(typeof(Master_Line.App));
            Report(host);
            string line;
            while (!host.Closed && (line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!host.Execute(line)) break;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("?? " + ex.Message);
                }
                Report(host);
            }
            if (!host.Closed) host.Close();
            Console.WriteLine("(the app is closed)");
            return 0;
        }

        private static void Report(PhoneHost host)
        {
            foreach (var ex in System.Windows.Deployment.Current.Dispatcher.UnhandledExceptions)
                Console.WriteLine("!! unhandled exception: " + ex);
            System.Windows.Deployment.Current.Dispatcher.UnhandledExceptions.Clear();
            if (!host.Closed) Console.Write(host.Screen());
        }
    }
}
