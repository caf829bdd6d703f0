/*
 * Routes every message through Write. Write finds or creates the tag's Category in logLevels,
 * drops messages more detailed than that category's level, and picks the Unity console call by
 * level. The categories live in one static instance, so a level changed through LogLevels or
 * UpdateCategory holds for all later messages with that tag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's logger. Each message goes to Unity's console under its category, when the category's
/// level lets it through; the debug log panel changes the levels. New categories start at Warning,
/// or at Verbose when Verbose is set; LogEverything lets every message through.
/// </summary>
public class Log
{
    /// <summary>
    /// Order matters: a lower value is more severe, and Write compares levels as numbers.
    /// </summary>
    public enum Level
    {
        Error,
        Warning,
        Info,
        Verbose
    }

    public class Category
    {
        public string Name;
        public Level Level;
    }

    private static readonly Log instance = new Log();

    public static Log Instance { get { return instance; } }

    public static bool LogEverything { get; set; }

    public static bool Verbose { get; set; }

    /// <summary>
    /// When set, every error also fails an assertion.
    /// </summary>
    public static bool EnableAssert { get; set; }

    private readonly Dictionary<string, Category> logLevels = new Dictionary<string, Category>();

    public Dictionary<string, Category> LogLevels { get { return logLevels; } }

    public void UpdateCategory(Category category, Level level)
    {
        category.Level = level;
    }

    public static void Error(string tag, ErrorCode code, string message, object context = null)
    {
        Write(Level.Error, tag, code + ": " + message, context);
    }

    public static void Error(string tag, ErrorCode code, string message, string name, Object context)
    {
        Write(Level.Error, tag, code + ": " + message + " [" + name + "]", context);
    }

    public static void ErrorIf(string tag, bool condition, ErrorCode code, string message)
    {
        if (condition)
        {
            Error(tag, code, message);
        }
    }

    public static void ErrorNullRef(string tag, string what, Object context = null)
    {
        Error(tag, ErrorCode.NULL_REFERENCE, what + " is null", context);
    }

    public static void Warn(string tag, string message)
    {
        Write(Level.Warning, tag, message, null);
    }

    public static void WarnNullRef(string tag, string what, Object context = null)
    {
        Write(Level.Warning, tag, what + " is null", context);
    }

    private static void Write(Level level, string tag, string text, object context)
    {
        Category category;
        if (!instance.logLevels.TryGetValue(tag, out category))
        {
            // A category's starting level is fixed when its tag is first written, so setting
            // Verbose later does not change categories that already exist.
            category = new Category { Name = tag, Level = Verbose ? Level.Verbose : Level.Warning };
            instance.logLevels.Add(tag, category);
        }

        // Messages more detailed than the category are dropped. With a category at Warning (1), an
        // Info message (2) is skipped while an Error (0) passes.
        if (!LogEverything && level > category.Level)
        {
            return;
        }

        // A Unity object is passed to the console as the message's context; any other non-null
        // context is appended to the text as a string instead.
        var unityContext = context as Object;
        string line = "[" + tag + "] " + text + (context != null && unityContext == null ? " (" + context + ")" : "");
        if (level == Level.Error)
        {
            Debug.LogError(line, unityContext);
            if (EnableAssert)
            {
                Debug.Assert(false, line);
            }
        }
        else if (level == Level.Warning)
        {
            Debug.LogWarning(line, unityContext);
        }
        else
        {
            Debug.Log(line, unityContext);
        }
    }
}
