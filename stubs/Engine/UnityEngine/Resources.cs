// Stand-in for UnityEngine.Resources: text assets come from Resources/<path>.json or .txt beside the program; other assets are blank placeholders.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                foreach (var extension in new[] { ".json", ".txt" })
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                    }
                }
                return null;
            }
            // Prefabs always load as null here, and other types give a new blank object even where
            // Unity would find no asset.
            if (type == typeof(GameObject))
            {
                return null;
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }
}
