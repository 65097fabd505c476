// Stand-in for the Unity engine: preferences, downloads, logging, the application and the
// inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
    }

    /// <summary>
    /// Reads a file path or an http(s) address; `yield return www` resumes once it is read. A
    /// failed read leaves text empty and says why in error.
    /// </summary>
    public class WWW
    {
        public string text { get; } = "";
        public string error { get; }

        public WWW(string url)
        {
            bool web = url.StartsWith("http://") || url.StartsWith("https://");
            try
            {
                text = web ? new HttpClient().GetStringAsync(url).GetAwaiter().GetResult() : File.ReadAllText(url);
            }
            catch (Exception e) when (e is IOException || e is HttpRequestException)
            {
                error = e.Message;
            }
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // There is no renderer: lines and rays are not drawn.
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default)
        {
        }
    }

    public static class Application
    {
        internal static bool quitting;

        /// <summary>
        /// The working folder.
        /// </summary>
        public static string dataPath => Directory.GetCurrentDirectory();

        /// <summary>
        /// Ends the run of frames (Engine.Run) after the current frame.
        /// </summary>
        public static void Quit() => quitting = true;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
