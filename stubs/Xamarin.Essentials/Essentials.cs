// Stand-in for the device half of Xamarin.Essentials (the package's netstandard assembly throws
// off a device): the preferences store, kept in a file, and the torch, a device, as output lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static string StorePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "xamarinessentials.preferences");

        static Dictionary<string, string> Load() => File.Exists(StorePath)
            ? File.ReadAllLines(StorePath).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static bool ContainsKey(string key) => Load().ContainsKey(key);

        public static bool Get(string key, bool defaultValue) =>
            Load().TryGetValue(key, out var value) ? bool.Parse(value) : defaultValue;

        public static void Set(string key, bool value)
        {
            var store = Load();
            store[key] = value.ToString();
            File.WriteAllLines(StorePath, store.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }

    public static class Flashlight
    {
        // False stands for a device without a torch (the host's --no-torch).
        public static bool DeviceHasTorch = true;

        public static Task TurnOnAsync() => Turn("on");

        public static Task TurnOffAsync() => Turn("off");

        static Task Turn(string state)
        {
            if (!DeviceHasTorch)
                throw new FeatureNotSupportedException();
            Console.WriteLine("torch: " + state);
            return Task.CompletedTask;
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message)
        {
        }
    }
}
