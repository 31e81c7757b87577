// Stand-in for Unity's asset bundles: a bundle is a folder under StreamingAssets, and an asset is
// the file of that name (any extension): a TextAsset holds its text, a Sprite or AudioClip is
// blank and named after the file, a GameObject is a prefab built from its JSON description.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public sealed class AssetBundle : Object
    {
        internal static List<AssetBundle> s_Loaded = new List<AssetBundle>();

        private string m_Folder;
        private readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var bundle = new AssetBundle { m_Folder = path, name = Path.GetFileName(path) };
            s_Loaded.Add(bundle);
            return new AssetBundleCreateRequest { assetBundle = bundle };
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest { asset = LoadAsset(name, typeof(T)) };
        }

        internal Object LoadAsset(string name, Type type)
        {
            Object asset;
            if (m_Assets.TryGetValue(type.Name + ":" + name, out asset)) return asset;
            var file = Array.Find(Directory.GetFiles(m_Folder, name + ".*"), f => Path.GetFileNameWithoutExtension(f) == name);
            if (file == null) return null;
            if (type == typeof(TextAsset)) asset = new TextAsset { text = File.ReadAllText(file) };
            else if (type == typeof(GameObject)) asset = new GameObject(name, Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(file)));
            else asset = (Object)Activator.CreateInstance(type);
            asset.name = name;
            m_Assets[type.Name + ":" + name] = asset;
            return asset;
        }

        /// <summary>An asset of that name and type from any loaded bundle, as a prefab's reference finds it.</summary>
        internal static Object Find(string name, Type type)
        {
            foreach (var bundle in s_Loaded)
            {
                var asset = bundle.LoadAsset(name, type);
                if (asset != null) return asset;
            }
            return null;
        }
    }
}
