// Stand-in for Unity's assets (UnityEngine): Resources.Load with blank placeholders for prefabs, textures,
// clips and atlases, and Instantiate's copy of a GameObject tree. Scenes and prefabs are engine data and are
// not written: what the game's code needs of one (an array's length, a tag, a collider, a named child) is read
// from the placeholder data file Resources/prefabs.txt that ships with the game (format at its top).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class TextAsset : Object { public string text = ""; }
    public partial class Font : Object { }

    public static partial class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // Unity's Resources.Load gives null when nothing is stored at the path. This stub
            // gives null only for an empty path or one ending in "/", and makes a blank asset for
            // every other path: Load<AudioClip>("Sounds/hit") gives a new clip named "hit".
            if (name.Length == 0) return null;
            string key = type.Name + ":" + path;
            Object asset;
            if (s_Cache.TryGetValue(key, out asset) && asset != null) return asset;
            if (typeof(Texture).IsAssignableFrom(type)) asset = new Texture2D(2, 2) { name = name };
            else if (type == typeof(AudioClip)) asset = new AudioClip { name = name };
            else if (type == typeof(Sprite)) asset = new Sprite { name = name };
            else if (type == typeof(Material)) asset = new Material((Shader)null) { name = name };
            else if (type == typeof(TextAsset)) asset = new TextAsset { name = name };
            else
            {
                // Where Unity would load a stored prefab, this builds a blank GameObject named
                // after the last path segment and shapes it from Resources/prefabs.txt. A
                // Component type then returns that component of the built object.
                GameObject prefab = Placeholders.Build(path, name, true);
                asset = typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
            }
            s_Cache[key] = asset;
            return asset;
        }
    }

    /// <summary>Blank placeholders for prefabs and the scene's objects: a GameObject named as the asset, carrying the
    /// game's MonoBehaviour of that name; its serialized fields of a Component or GameObject type hold blank children
    /// that carry the declared component; the data file adds what the code needs beyond that.</summary>
    public static class Placeholders
    {
        // section → (relative path → (key → value))
        static Dictionary<string, Dictionary<string, Dictionary<string, string>>> s_Spec;
        static Dictionary<string, Type> s_Types;
        const int MaxDepth = 2;

        /// <summary>Makes a scene object as the first scene holds it (the host's set-up), with its components.</summary>
        public static GameObject Create(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, false) { m_Placeholder = true };
            foreach (Type t in components) go.AddComponent(t);
            Shape(go, name, name);
            Engine.s_Roots.Add(go);
            Engine.ActiveChanged(go, true);
            return go;
        }

        internal static GameObject Build(string path, string name, bool asset)
        {
            GameObject go = new GameObject(name, false) { m_Placeholder = true, m_IsAsset = asset };
            Type main;
            if (GameTypes().TryGetValue(name, out main)) go.AddComponent(main);
            Shape(go, Spec().ContainsKey(path) ? path : name, name);
            return go;
        }

        static void Shape(GameObject go, string section, string name)
        {
            Dictionary<string, Dictionary<string, string>> spec;
            Spec().TryGetValue(section, out spec);
            spec = spec ?? new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> own;
            spec.TryGetValue("", out own);
            Apply(go, own);
            Fill(go, own, 0, new HashSet<Type>());
            List<string> paths = new List<string>(spec.Keys);
            // stable: children of the same depth are made in the file's order
            paths = paths.OrderBy(a => a.Split('/').Length).ToList();
            foreach (string p in paths)
            {
                if (p.Length == 0) continue;
                GameObject child = go.transform.Find(p).gameObject;
                Apply(child, spec[p]);
                Fill(child, spec[p], MaxDepth, new HashSet<Type>());
            }
        }

        static void Apply(GameObject go, Dictionary<string, string> spec)
        {
            if (spec == null) return;
            string v;
            if (spec.TryGetValue("tag", out v)) go.tag = v;
            if (spec.TryGetValue("layer", out v)) go.layer = int.Parse(v);
            if (spec.TryGetValue("active", out v)) go.m_ActiveSelf = v == "true";
            if (spec.TryGetValue("position", out v)) go.transform.localPosition = (Vector3)Vector(v, typeof(Vector3));
            if (spec.TryGetValue("scale", out v)) go.transform.localScale = (Vector3)Vector(v, typeof(Vector3));
            if (spec.TryGetValue("add", out v))
                foreach (string t in v.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Type type = FindType(t);
                    if (type == null) throw new InvalidDataException("prefabs.txt: no component type " + t);
                    if (go.GetComponentNoFill<Component>() == null || go.GetComponent(type) == null || !go.m_Placeholder) go.AddComponent(type);
                }
            if (spec.TryGetValue("enabled", out v))
            {
                // "enabled = false" switches off all its components, "enabled = false Type ..." only those named
                string[] e = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (Component c in go.m_Components)
                    if (c is Behaviour && (e.Length == 1 || Array.IndexOf(e, c.GetType().Name, 1) > 0)) ((Behaviour)c).m_Enabled = e[0] == "true";
            }
        }

        static void Fill(GameObject go, Dictionary<string, string> spec, int depth, HashSet<Type> path)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Type type = c.GetType();
                // the engine's and NGUI's own components take only the plain values the file gives them
                bool engine = type.Assembly == typeof(Object).Assembly;
                if ((engine && spec == null) || path.Contains(type)) continue;
                path.Add(type);
                for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (Serialized(f) && (!engine || spec.ContainsKey(f.Name) && !IsRef(f.FieldType) && !f.FieldType.IsArray)) FillField(go, c, f, spec, depth, path);
                path.Remove(type);
            }
        }
        internal static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        static void FillField(GameObject go, Component c, FieldInfo f, Dictionary<string, string> spec, int depth, HashSet<Type> path)
        {
            string v = null;
            if (spec != null) spec.TryGetValue(f.Name, out v);
            if (v == "null") return;
            Type ft = f.FieldType;
            bool hidden = f.IsDefined(typeof(HideInInspector), false);
            // "<field>.<member> = value": a member of the serializable class that the field holds (an NPC's path)
            if (spec != null && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && f.GetValue(c) != null)
                foreach (KeyValuePair<string, string> kv in spec)
                    if (kv.Key.StartsWith(f.Name + "."))
                    {
                        FieldInfo m = ft.GetField(kv.Key.Substring(f.Name.Length + 1));
                        m.SetValue(f.GetValue(c), Plain(kv.Value, m.FieldType));
                    }
            if (IsRef(ft))
            {
                if (hidden || f.GetValue(c) as Object != null) return;
                f.SetValue(c, Child(go, v ?? f.Name, ft, depth, path));
                return;
            }
            Type elem = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (elem != null && IsRef(elem))
            {
                ICollection current = f.GetValue(c) as ICollection;
                if (v == null) { if (current == null) f.SetValue(c, ft.IsArray ? (object)Array.CreateInstance(elem, 0) : Activator.CreateInstance(ft)); return; }
                string[] parts = v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int n = int.Parse(parts[0]);
                if (current != null && current.Count == n) return;
                string pattern = parts.Length > 1 ? parts[1] : f.Name + "{0}";
                int open = pattern.IndexOf('{'), first = open < 0 ? 0 : int.Parse(pattern.Substring(open + 1, pattern.IndexOf('}') - open - 1));
                Array items = Array.CreateInstance(elem, n);
                for (int i = 0; i < n; i++)
                    items.SetValue(Child(go, pattern.Replace("{" + first + "}", (i + first).ToString()), elem, depth, path), i);
                if (ft.IsArray) f.SetValue(c, items);
                else { IList list = (IList)Activator.CreateInstance(ft); foreach (object o in items) list.Add(o); f.SetValue(c, list); }
                return;
            }
            if (v == null) return;
            if (typeof(Texture).IsAssignableFrom(ft))
            {
                // a blank texture; "r,g,b,a" gives its pixels that colour
                Texture2D t = new Texture2D(2, 2) { name = f.Name };
                float[] rgba = Array.ConvertAll(v.Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
                if (rgba.Length == 4) for (int i = 0; i < 4; i++) t.SetPixel(i % 2, i / 2, new Color(rgba[0], rgba[1], rgba[2], rgba[3]));
                f.SetValue(c, t);
                return;
            }
            if (ft.IsArray && typeof(Texture).IsAssignableFrom(elem))
            {
                // an array of blank textures, as many as the file gives
                Array tex = Array.CreateInstance(elem, int.Parse(v));
                for (int i = 0; i < tex.Length; i++) tex.SetValue(new Texture2D(2, 2) { name = f.Name + i }, i);
                f.SetValue(c, tex);
                return;
            }
            if (ft == typeof(string)) f.SetValue(c, v);
            else if (ft.IsEnum) f.SetValue(c, Enum.Parse(ft, v));
            else if (ft.IsPrimitive) f.SetValue(c, Convert.ChangeType(v, ft, System.Globalization.CultureInfo.InvariantCulture));
            else if (ft == typeof(Vector2) || ft == typeof(Vector3)) f.SetValue(c, Vector(v, ft));
        }
        // a plain value; a List<Vector2> is written "x,y x,y ..."
        static object Plain(string v, Type ft)
        {
            if (ft == typeof(List<Vector2>)) return new List<Vector2>(Array.ConvertAll(v.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), p => (Vector2)Vector(p, typeof(Vector2))));
            if (ft == typeof(Vector2) || ft == typeof(Vector3)) return Vector(v, ft);
            if (ft.IsEnum) return Enum.Parse(ft, v);
            return Convert.ChangeType(v, ft, System.Globalization.CultureInfo.InvariantCulture);
        }
        static object Vector(string v, Type ft)
        {
            string[] p = v.Split(',');
            float x = float.Parse(p[0], System.Globalization.CultureInfo.InvariantCulture), y = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
            return ft == typeof(Vector2) ? (object)new Vector2(x, y) : new Vector3(x, y, p.Length > 2 ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : 0);
        }
        static bool IsRef(Type t) { return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract); }

        static Object Child(GameObject go, string name, Type type, int depth, HashSet<Type> path)
        {
            // "." is the object itself and ".." its parent (a reference up the prefab's tree, also "../.." or "../Other")
            if (name == "." || name.StartsWith(".."))
            {
                GameObject up = go;
                foreach (string part in name.Split('/'))
                    up = part == ".." ? up.transform.parent.gameObject : part == "." ? up : up.transform.Find(part).gameObject;
                return type == typeof(GameObject) ? (Object)up : up.GetComponent(type);
            }
            GameObject child = go.transform.Find(name).gameObject;
            if (type == typeof(GameObject)) return child;
            Component c = child.GetComponent(type);
            if (depth < MaxDepth && type.Assembly != typeof(Object).Assembly) Fill(child, null, depth + 1, path);
            return c;
        }

        static Dictionary<string, Type> GameTypes()
        {
            if (s_Types != null) return s_Types;
            s_Types = new Dictionary<string, Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == typeof(Object).Assembly || a.IsDynamic || a.FullName.StartsWith("System") || a.FullName.StartsWith("Microsoft")) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                foreach (Type t in types) if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract) s_Types[t.Name] = t;
            }
            return s_Types;
        }
        static Type FindType(string name)
        {
            Type t;
            if (GameTypes().TryGetValue(name, out t)) return t;
            foreach (Type s in typeof(Object).Assembly.GetTypes()) if (s.Name == name && typeof(Component).IsAssignableFrom(s)) return s;
            return null;
        }

        /// <summary>The data file: "[section]" then "key = value" or "child/path: key = value" lines.</summary>
        static Dictionary<string, Dictionary<string, Dictionary<string, string>>> Spec()
        {
            if (s_Spec != null) return s_Spec;
            s_Spec = new Dictionary<string, Dictionary<string, Dictionary<string, string>>>();
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "prefabs.txt");
            if (!File.Exists(file)) return s_Spec;
            Dictionary<string, Dictionary<string, string>> section = null;
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("["))
                {
                    string name = line.Trim('[', ']');
                    if (!s_Spec.TryGetValue(name, out section)) s_Spec[name] = section = new Dictionary<string, Dictionary<string, string>>();
                    continue;
                }
                int eq = line.IndexOf('=');
                string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim(), child = "";
                int colon = key.LastIndexOf(':');
                if (colon >= 0) { child = key.Substring(0, colon).Trim(); key = key.Substring(colon + 1).Trim(); }
                Dictionary<string, string> entries;
                if (!section.TryGetValue(child, out entries)) section[child] = entries = new Dictionary<string, string>();
                entries[key] = value;
            }
            return s_Spec;
        }
    }

    /// <summary>Instantiate: copies a GameObject tree with its components' serialized state, as Unity does, and points
    /// references into the copied tree at the copies.</summary>
    static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            // Unity's Instantiate gives an independent copy of a non-GameObject asset. Here the
            // copy is member by member, so its reference-typed fields still point at the same
            // objects as the original's.
            if (src == null) { Object copy = (Object)original.CloneShallow(); copy.m_Destroyed = false; return copy; }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Copy(src, null, map);
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map);
            root.name = src.name + "(Clone)";
            Engine.s_Roots.Add(root);
            if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, false) { m_ActiveSelf = src.m_ActiveSelf, m_Placeholder = src.m_Placeholder, tag = src.tag, layer = src.layer };
            map[src] = go; map[src.transform] = go.transform;
            Transform t = go.transform, s = src.transform;
            t.SetParentRaw(parent);
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
                go.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in s.m_Children) Copy(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool own = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!own && !Placeholders.Serialized(f)) continue;
                    object v;
                    if (TryCopy(f.GetValue(from), f.FieldType, own, map, out v)) f.SetValue(to, v);
                }
            }
        }

        static bool TryCopy(object v, Type type, bool engine, Dictionary<object, object> map, out object copy)
        {
            copy = v;
            if (v == null) return true;
            Type vt = v.GetType();
            if (v is Object) { object m; if (map.TryGetValue(v, out m)) copy = m; return true; }
            if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType) return true;
            if (vt.IsArray)
            {
                Array a = (Array)v, b = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e; if (!TryCopy(a.GetValue(i), vt.GetElementType(), engine, map, out e)) return false; b.SetValue(e, i); }
                copy = b; return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList b = (IList)Activator.CreateInstance(vt);
                foreach (object o in (IList)v) { object e; if (!TryCopy(o, vt.GetGenericArguments()[0], engine, map, out e)) return false; b.Add(e); }
                copy = b; return true;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && vt.GetConstructor(Type.EmptyTypes) != null)
            {
                object n = Activator.CreateInstance(vt);
                CopyFields(v, n, vt, map);
                copy = n; return true;
            }
            return engine; // the engine's own helpers are shared; other objects are not serialized
        }
    }

    public partial class Object
    {
        internal object CloneShallow() { return MemberwiseClone(); }
    }
}
