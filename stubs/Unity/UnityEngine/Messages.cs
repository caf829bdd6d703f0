// Part of the Unity engine stand-in (not Unity API): finds and calls script messages by name through reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        // Instance methods of that name with at most one parameter, the most derived first.
        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (s_Cache.TryGetValue((type, name), out found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return s_Cache[(type, name)] = list.ToArray();
        }

        public static bool Has(Type type, string name) { return Find(type, name).Length > 0; }

        // Calls target.name(arg), or target.name() (which also takes a message with an argument); logs a failure as Unity does.
        public static object Invoke(object target, string name, object arg, bool hasArg, bool logMissing)
        {
            var methods = Find(target.GetType(), name);
            MethodInfo chosen = null;
            foreach (var m in methods)
            {
                var ps = m.GetParameters();
                if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) { chosen = m; break; }
                if (!hasArg && ps.Length == 0) { chosen = m; break; }
            }
            if (chosen == null && hasArg)
                foreach (var m in methods)
                    if (m.GetParameters().Length == 0) { chosen = m; break; }
            if (chosen == null)
            {
                if (logMissing) Debug.LogError("Method '" + name + "' not found on " + target.GetType().Name);
                return null;
            }
            var args = chosen.GetParameters().Length == 0 ? null : new[] { arg };
            try
            {
                return chosen.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target as Object);
                return null;
            }
        }
    }
}
