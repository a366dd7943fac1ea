// Stand-in for Unity's platform services: Time, Input, Application, PlayerPrefs (kept in the file
// that the setting PLAYERPREFS names), WWW (a real HTTP GET, sent to WWW_HOST when it is set),
// Debug, the Android bridge (a stand-in for the phone's activity: each Call prints one line and
// answers nothing), and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// Each frame counts as a fixed 1/60 s times timeScale, unlike Unity, which measures the
        /// real frame time.
        /// </summary>
        public static float deltaTime => Engine.timeScale / 60f;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
    }

    public enum KeyCode { None, Escape, Space, R }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.pointer;
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && Engine.held;
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0f;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isEditor => false;
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Reachability depends only on whether WWW_HOST is set, unlike Unity, which reports the
        /// device's actual network.
        /// </summary>
        public static NetworkReachability internetReachability =>
            string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_HOST")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void LoadLevel(int index) => Engine.pendingLoad = index;
        /// <summary>
        /// OpenURL only prints the address, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print($"[url] {url}");
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string File => Environment.GetEnvironmentVariable("PLAYERPREFS");

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (string.IsNullOrEmpty(File) || !System.IO.File.Exists(File)) return;
            foreach (var line in System.IO.File.ReadAllLines(File))
            {
                var p = line.Split('\t', 3);
                if (p.Length < 3) continue;
                values[p[1]] = p[0] == "int" ? int.Parse(p[2]) : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2].Replace("\\n", "\n");
            }
        }

        public static void Save()
        {
            if (string.IsNullOrEmpty(File)) return;
            System.IO.File.WriteAllLines(File, values.OrderBy(p => p.Key).Select(p => Line(p.Key, p.Value)));
        }

        static string Line(string key, object v) => v is int i ? $"int\t{key}\t{i}" : v is float f ? $"float\t{key}\t{f.ToString(CultureInfo.InvariantCulture)}" : $"string\t{key}\t{((string)v).Replace("\n", "\\n")}";
        public static IEnumerable<string> Lines => values.OrderBy(p => p.Key).Select(p => Line(p.Key, p.Value));

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    /// <summary>A real HTTP GET. WWW_HOST=http://127.0.0.1:PORT sends it to that host with the URL's own path.</summary>
    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<string> task;

        public WWW(string url)
        {
            string host = Environment.GetEnvironmentVariable("WWW_HOST");
            if (string.IsNullOrEmpty(host)) { task = Task.FromException<string>(new HttpRequestException("Cannot resolve destination host")); return; }
            // Only the URL's path and query are kept and sent to WWW_HOST, while Unity's WWW asks
            // the URL's own host. With no WWW_HOST the request fails at once.
            task = Get(host.TrimEnd('/') + new Uri(url).PathAndQuery);
        }

        async Task<string> Get(string uri)
        {
            var r = await client.GetAsync(uri).ConfigureAwait(false);
            if (!r.IsSuccessStatusCode) throw new HttpRequestException($"{(int)r.StatusCode} {r.ReasonPhrase}");
            return await r.Content.ReadAsStringAsync().ConfigureAwait(false);
        }

        public bool isDone => task.IsCompleted;
        public string text => task.IsCompletedSuccessfully ? task.Result : "";
        public string error => !task.IsCompleted ? null : task.IsCompletedSuccessfully ? null : task.Exception?.InnerException?.Message ?? "error";
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print($"[log] {message}");
        public static void LogError(object message) => Engine.Print($"[error] {message}");
    }

    /// <summary>Stand-in for the phone's activity: a Call prints `[android] METHOD ARGS` and answers nothing.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) =>
            Engine.Print(("[android] " + methodName + " " + string.Join(" ", args.Select(a => a?.ToString()))).TrimEnd());
        /// <summary>
        /// Whatever field is named, this gives a new empty stub object, while Unity reads the Java
        /// static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) where T : class => new AndroidJavaObject() as T;
        public void Dispose() { }
    }

    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
