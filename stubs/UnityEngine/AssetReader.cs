// Stand-in for Unity's asset import (not Unity API): turns an asset file into an engine object. It is
// what Resources.Load and AssetBundle.Load read with. The formats, by file extension:
//
//   *.prefab  JSON {"name":"X","layer":0,"active":true,
//                   "components":[{"type":"UIPanel","fields":{"depth":1}}],
//                   "children":[ ...same shape... ]}
//             A template GameObject tree that is not in the scene (Instantiate copies it into the
//             scene). "name" defaults to the file name, "layer" to 0, "active" to true. A component
//             "type" is a class name from any loaded assembly ("Transform" sets the object's own
//             Transform, e.g. "localPosition"). Its "fields" are fields or properties set by
//             reflection.
//   *.asset   JSON {"type":"ServerConfig","fields":{"SDKConfig":"SDKConfig.txt"}}
//             A ScriptableObject of that class with those fields set.
//   *.txt, *.bytes, *.lua, *.json, *.csv   TextAsset of the file's bytes.
//   *.wav     AudioClip; its length comes from the RIFF header when there is one.
//   *.png     Texture2D placeholder.
//   *.mat     Material placeholder.
//
// Field values: numbers, strings, bools; enums by name or number; Vector2/Vector3 as [x,y(,z)];
// Color as [r,g,b(,a)]; byte[] as a base64 string; arrays and lists as JSON arrays; anything else
// through System.Text.Json. The object's name is the file name without extension.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class AssetReader
    {
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// The object for a file of that name and content, or null for a file type it does not read.
        /// </summary>
        public static Object Read(string fileName, byte[] data)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            Object asset;
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".prefab":
                    using (JsonDocument doc = ParseJson(data))
                    {
                        asset = ReadGameObject(doc.RootElement, name, null);
                    }
                    break;
                case ".asset":
                    using (JsonDocument doc = ParseJson(data))
                    {
                        asset = ReadScriptableObject(doc.RootElement);
                    }
                    break;
                case ".txt":
                case ".bytes":
                // Files ending in .lua load as TextAsset here, while Unity imports no .lua file as
                // a TextAsset without a custom importer.
                case ".lua":
                case ".json":
                case ".csv":
                    asset = new TextAsset(data);
                    break;
                case ".wav":
                    AudioClip clip = new AudioClip();
                    clip.m_length = WavLength(data);
                    asset = clip;
                    break;
                case ".png":
                    asset = new Texture2D();
                    break;
                case ".mat":
                    asset = new Material();
                    break;
                default:
                    return null;
            }
            if (asset != null)
            {
                asset.name = name;
            }
            return asset;
        }

        /// <summary>
        /// A UTF-8 byte order mark at the start is skipped.
        /// </summary>
        static JsonDocument ParseJson(byte[] data)
        {
            int start = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
            return JsonDocument.Parse(new ReadOnlyMemory<byte>(data, start, data.Length - start));
        }

        static GameObject ReadGameObject(JsonElement e, string defaultName, Transform parent)
        {
            JsonElement value;
            string name = e.TryGetProperty("name", out value) ? value.GetString() : defaultName;
            GameObject go = new GameObject(name, false);
            go.transform.AttachTo(parent);
            if (e.TryGetProperty("layer", out value))
            {
                go.layer = value.GetInt32();
            }
            if (e.TryGetProperty("active", out value))
            {
                go.m_activeSelf = value.GetBoolean();
            }
            if (e.TryGetProperty("components", out value))
            {
                foreach (JsonElement c in value.EnumerateArray())
                {
                    string typeName = c.GetProperty("type").GetString();
                    Type type = FindType(typeName, typeof(Component));
                    if (type == null)
                    {
                        Debug.LogError("Prefab " + defaultName + ": unknown component type " + typeName);
                        continue;
                    }
                    Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    JsonElement fields;
                    if (c.TryGetProperty("fields", out fields))
                    {
                        SetFields(component, fields);
                    }
                }
            }
            if (e.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    ReadGameObject(child, "GameObject", go.transform);
                }
            }
            return go;
        }

        static ScriptableObject ReadScriptableObject(JsonElement e)
        {
            string typeName = e.GetProperty("type").GetString();
            Type type = FindType(typeName, typeof(ScriptableObject));
            if (type == null)
            {
                Debug.LogError("Unknown asset type " + typeName);
                return null;
            }
            ScriptableObject asset = ScriptableObject.CreateInstance(type);
            JsonElement fields;
            if (e.TryGetProperty("fields", out fields))
            {
                SetFields(asset, fields);
            }
            return asset;
        }

        static Type FindType(string name, Type baseType)
        {
            Type found;
            if (s_types.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types;
                }
                foreach (Type t in types)
                {
                    if (t != null && (t.Name == name || t.FullName == name) && baseType.IsAssignableFrom(t))
                    {
                        s_types[name] = t;
                        return t;
                    }
                }
            }
            return null;
        }

        static void SetFields(object target, JsonElement fields)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                MemberInfo member = FindMember(target.GetType(), p.Name);
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;
                if (field != null)
                {
                    field.SetValue(target, Convert(p.Value, field.FieldType));
                }
                else if (property != null)
                {
                    property.SetValue(target, Convert(p.Value, property.PropertyType));
                }
                else
                {
                    Debug.LogError(target.GetType().Name + " has no field " + p.Name);
                }
            }
        }

        static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, flags);
                if (field != null)
                {
                    return field;
                }
                PropertyInfo property = t.GetProperty(name, flags);
                if (property != null && property.CanWrite)
                {
                    return property;
                }
            }
            return null;
        }

        static float[] Floats(JsonElement e)
        {
            List<float> values = new List<float>();
            foreach (JsonElement v in e.EnumerateArray())
            {
                values.Add(v.GetSingle());
            }
            return values.ToArray();
        }

        static object Convert(JsonElement e, Type type)
        {
            if (e.ValueKind == JsonValueKind.Null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            }
            if (type == typeof(bool))
            {
                return e.GetBoolean();
            }
            if (type.IsEnum)
            {
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
            }
            if (type == typeof(byte[]) && e.ValueKind == JsonValueKind.String)
            {
                return System.Convert.FromBase64String(e.GetString());
            }
            if (type == typeof(Vector3))
            {
                float[] f = Floats(e);
                return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0f);
            }
            if (type == typeof(Vector2))
            {
                float[] f = Floats(e);
                return new Vector2(f[0], f[1]);
            }
            if (type == typeof(Color))
            {
                float[] f = Floats(e);
                return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(e.GetDouble(), type, CultureInfo.InvariantCulture);
            }
            if (type.IsArray && e.ValueKind == JsonValueKind.Array)
            {
                Array array = Array.CreateInstance(type.GetElementType(), e.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in e.EnumerateArray())
                {
                    array.SetValue(Convert(item, type.GetElementType()), i++);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && e.ValueKind == JsonValueKind.Array)
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Convert(item, type.GetGenericArguments()[0]));
                }
                return list;
            }
            return JsonSerializer.Deserialize(e.GetRawText(), type, s_json);
        }

        /// <summary>
        /// Seconds of sound in a RIFF/WAVE file: data size over the byte rate of its "fmt " chunk;
        /// 0 for anything else.
        /// </summary>
        static float WavLength(byte[] data)
        {
            if (data.Length < 12 || data[0] != 'R' || data[1] != 'I' || data[2] != 'F' || data[3] != 'F')
            {
                return 0f;
            }
            int byteRate = 0;
            int pos = 12;
            while (pos + 8 <= data.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(data, pos, 4);
                int size = BitConverter.ToInt32(data, pos + 4);
                if (id == "fmt " && pos + 16 <= data.Length)
                {
                    byteRate = BitConverter.ToInt32(data, pos + 16);
                }
                else if (id == "data")
                {
                    return byteRate > 0 ? (float)size / byteRate : 0f;
                }
                pos += 8 + size + (size & 1);
            }
            return 0f;
        }
    }
}
