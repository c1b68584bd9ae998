// Stand-in for Unity's assets and storage: Resources read from the Resources/ folder beside the
// program, PlayerPrefs kept in one file, JsonUtility handed to Newtonsoft.Json. Audio is silent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            var ext = typeof(Sprite).IsAssignableFrom(typeof(T)) ? ".png"
                : typeof(AudioClip).IsAssignableFrom(typeof(T)) ? ".wav"
                : typeof(TextAsset).IsAssignableFrom(typeof(T)) ? ".txt" : ".json";
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
            Object asset;
            if (!_cache.TryGetValue(file, out asset))
            {
                asset = File.Exists(file) ? Read(file, ext, typeof(T)) : null;
                if (asset != null)
                {
                    asset.name = Path.GetFileNameWithoutExtension(file);
                }
                _cache[file] = asset;
            }
            return asset as T;
        }

        internal static void Clear()
        {
            _cache.Clear();
        }

        private static Object Read(string file, string ext, Type type)
        {
            switch (ext)
            {
                case ".png":
                    return new Sprite();
                case ".txt":
                    return new TextAsset { text = File.ReadAllText(file) };
                case ".wav":
                    var b = File.ReadAllBytes(file);
                    var i = 12;
                    while (i + 8 <= b.Length && System.Text.Encoding.ASCII.GetString(b, i, 4) != "data")
                    {
                        i += 8 + BitConverter.ToInt32(b, i + 4);
                    }
                    return new AudioClip { length = (float)BitConverter.ToInt32(b, i + 4) / BitConverter.ToInt32(b, 28) };
                default:
                    var so = ScriptableObject.CreateInstance(type);
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                    return so;
            }
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FilePath);
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings _settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, _settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, _settings);
        }

        /// <summary>
        /// Unity's rules: public and [SerializeField] fields, no properties; references to
        /// other assets are not written into the text.
        /// </summary>
        private class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Cloner.SerializedFields(objectType).Where(f => !IsAssetReference(f.FieldType)).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            private static bool IsAssetReference(Type t)
            {
                var element = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t;
                return typeof(Object).IsAssignableFrom(element);
            }
        }
    }
}
