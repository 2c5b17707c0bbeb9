// Stand-in for the Unity engine's Resources: a prefab that the game's prefab list
// (Resources/prefabs.txt beside the program) gives for a path, or the blank asset that it names,
// else a blank placeholder named after the path; a typed load gives a blank asset, a TextAsset
// the file's text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Resources
    {
        internal static bool building;
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, List<string>> prefabs;
        static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// An untyped load is treated as a GameObject load here, unlike Unity, where
        /// Resources.Load(path) returns the asset at the path whatever its type.
        /// </summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object asset)) return asset;
            string leaf = path.Substring(path.LastIndexOf('/') + 1);
            // A path with no asset still gives a blank placeholder here, for a GameObject or any
            // type but TextAsset. Unity returns null when nothing is found at the path.
            if (type == typeof(GameObject)) asset = Listed(path) ?? Build(leaf + ":");
            else if (type == typeof(TextAsset))
                asset = File.Exists(Path.Combine(folder, path + ".txt")) ? new TextAsset { text = File.ReadAllText(Path.Combine(folder, path + ".txt")) } : null;
            else asset = Blank(type, leaf, null);
            if (asset != null) asset.name = leaf;
            cache[key] = asset;
            return asset;
        }

        // The prefab that the list gives for path, or the blank asset of the type that it names.
        static Object Listed(string path)
        {
            if (prefabs == null)
            {
                prefabs = new Dictionary<string, List<string>>();
                List<string> entry = null;
                foreach (string line in File.ReadAllLines(Path.Combine(folder, "prefabs.txt")))
                {
                    if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                    if (line.StartsWith(" ")) { entry.Add(line); continue; }
                    int colon = line.IndexOf(':');
                    prefabs[line.Substring(0, colon)] = entry = new List<string> { line.Substring(colon) };
                }
            }
            foreach (KeyValuePair<string, List<string>> p in prefabs)
                if (p.Key == path || p.Key.EndsWith("*") && path.StartsWith(p.Key.TrimEnd('*')))
                {
                    List<string> lines = new List<string>(p.Value);
                    string[] tokens = lines[0].Substring(lines[0].IndexOf(':') + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Type type = tokens.Length == 1 && !tokens[0].StartsWith("#") ? FindType(tokens[0]) : null;
                    if (type != null && !typeof(Component).IsAssignableFrom(type)) return Blank(type, "", null);
                    lines[0] = path.Substring(path.LastIndexOf('/') + 1) + lines[0];
                    return Build(string.Join("\n", lines));
                }
            return null;
        }

        // Stand-in only: the layout that the prefab list holds under a script's name, else a blank
        // object with that script, as a scene holds it.
        public static GameObject Layout(string script) { return Listed(script) as GameObject ?? Build(script + ": " + script); }

        // Stand-in only: builds a prefab (not in the scene) from lines of the prefab list's form,
        // "Name: #Tag Component field=N field=Name field=null ...", children indented two spaces
        // a level. Object.Instantiate puts a copy into the scene.
        public static GameObject Build(string spec)
        {
            bool was = building;
            building = true;
            try
            {
                List<GameObject> stack = new List<GameObject>();
                List<(Component, Dictionary<string, string>)> settings = new List<(Component, Dictionary<string, string>)>();
                foreach (string line in spec.Split('\n'))
                {
                    int depth = (line.Length - line.TrimStart().Length) / 2;
                    int colon = line.IndexOf(':');
                    GameObject go = new GameObject(line.Substring(0, colon).Trim());
                    if (depth > 0) go.transform.SetParentQuiet(stack[depth - 1].transform);
                    stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                    foreach (string token in line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (token.StartsWith("#")) go.tag = token.Substring(1);
                        else if (token.Contains("=")) settings[settings.Count - 1].Item2[token.Split('=')[0]] = token.Split('=')[1];
                        else settings.Add((go.AddComponent(FindType(token)), new Dictionary<string, string>()));
                    }
                }
                foreach ((Component c, Dictionary<string, string> set) in settings) Fill(c, set, stack[0]);
                return stack[0];
            }
            finally { building = was; }
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in a.IsDynamic ? Type.EmptyTypes : a.GetExportedTypes())
                    if (t.FullName == name || t.FullName == "UnityEngine." + name || t.FullName == "UnityEngine.UI." + name) found = t;
            if (found == null) throw new ArgumentException("No script named " + name);
            return types[name] = found;
        }

        // Sets a script's unset public references as the prefab list says, or to blank objects.
        static void Fill(Component c, Dictionary<string, string> set, GameObject root)
        {
            for (Type t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    set.TryGetValue(f.Name, out string value);
                    Type type = f.FieldType, element = type.GetElementType();
                    if (value == "null" || f.GetValue(c) != null) continue;
                    if (type.IsArray && typeof(Object).IsAssignableFrom(element))
                    {
                        Array array = Array.CreateInstance(element, value == null ? 0 : int.Parse(value));
                        for (int i = 0; i < array.Length; i++) array.SetValue(Blank(element, f.Name + i, root), i);
                        f.SetValue(c, array);
                    }
                    else if (typeof(Object).IsAssignableFrom(type))
                        f.SetValue(c, value != null ? Named(root.transform, value, type) : Blank(type, f.Name, root));
                }
        }

        static Object Named(Transform t, string name, Type type)
        {
            if (t.name == name) return type == typeof(GameObject) ? t.gameObject : (Object)t.gameObject.GetComponent(type);
            foreach (Transform child in t.Children())
            {
                Object found = Named(child, name, type);
                if (found != null) return found;
            }
            return null;
        }

        static Object Blank(Type type, string name, GameObject root)
        {
            if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
            {
                Object asset = (Object)Activator.CreateInstance(type);
                asset.name = name;
                return asset;
            }
            GameObject holder = new GameObject(name + " parent");
            holder.transform.SetParentQuiet(root.transform);
            GameObject go = new GameObject(name);
            go.transform.SetParentQuiet(holder.transform);
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type) ?? go.AddComponent(type);
        }
    }
}
