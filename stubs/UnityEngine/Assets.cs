// Stand-in for Unity's assets and Resources.Load: TextAsset (files under Resources/), Sprite placeholders, Material, prefabs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString() => text;
    }

    // The art is missing: a sprite is a blank placeholder that carries its name.
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public static class Resources
    {
        static string sRoot;
        static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        // Builds a prefab for Load<T>: gets the path and the asked type, returns the prefab's component (or GameObject).
        public static Func<string, Type, Object> PrefabFactory;

        // The folder that holds Data/ etc.; by default the first folder named Resources with Data/ in it, up from the program.
        public static string Root
        {
            get
            {
                if (sRoot == null)
                {
                    for (DirectoryInfo tDir = new DirectoryInfo(AppContext.BaseDirectory); tDir != null; tDir = tDir.Parent)
                    {
                        string tCandidate = Path.Combine(tDir.FullName, "Resources");
                        if (Directory.Exists(Path.Combine(tCandidate, "Data")))
                        {
                            sRoot = tCandidate;
                            break;
                        }
                    }
                }
                return sRoot ?? "Resources";
            }
            set => sRoot = value;
        }

        // Each path gives the same asset every time, as in Unity.
        public static T Load<T>(string path) where T : Object
        {
            string tKey = typeof(T).FullName + ":" + path;
            if (sLoaded.TryGetValue(tKey, out Object tCached) && tCached != null) return tCached as T;

            Object tAsset = null;
            if (typeof(T) == typeof(TextAsset))
            {
                foreach (string tExtension in new[] { ".json", ".txt", "" })
                {
                    string tFile = Path.Combine(Root, path + tExtension);
                    if (File.Exists(tFile))
                    {
                        tAsset = new TextAsset(File.ReadAllText(tFile)) { name = Path.GetFileName(path) };
                        break;
                    }
                }
            }
            else if (typeof(T) == typeof(Sprite))
            {
                tAsset = new Sprite { name = path };
            }
            else if ((typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(GameObject)) && PrefabFactory != null)
            {
                tAsset = PrefabFactory(path, typeof(T));
            }
            if (tAsset != null) sLoaded[tKey] = tAsset;
            return tAsset as T;
        }

        internal static void Reset() => sLoaded.Clear();
    }
}
