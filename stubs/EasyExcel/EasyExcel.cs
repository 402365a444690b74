// Stand-in for EasyExcel (runtime part): row and sheet base classes, the key attribute and EEDataManager,
// which reads each sheet from Resources/EasyExcel/<SheetClassName>.json beside the program
// (a JSON object keyed by the sheet's serialized fields, e.g. {"elements":[{"_Id":1,"_Name":"a"}]}).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace EasyExcel
{
    /// <summary>Marks the key column of a row type.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EEKeyFieldAttribute : Attribute { }

    [Serializable]
    public abstract class EERowData
    {
        public virtual void OnAfterSerialized() { }
    }

    /// <summary>One sheet (in Unity a ScriptableObject asset); subclasses hold a List of rows named "elements".</summary>
    public abstract class EERowDataCollection
    {
        public abstract void AddData(EERowData data);
        public abstract int GetDataCount();
        public abstract EERowData GetData(int index);
        public virtual void OnAfterSerialized() { }
    }

    public class EEDataManager
    {
        /// <summary>Folder of the sheet files.</summary>
        public static string DataFolder => Path.Combine(AppContext.BaseDirectory, "Resources", "EasyExcel");

        private readonly Dictionary<Type, List<EERowData>> lists = new Dictionary<Type, List<EERowData>>();
        private readonly Dictionary<Type, Dictionary<object, EERowData>> keyed = new Dictionary<Type, Dictionary<object, EERowData>>();

        /// <summary>Loads every sheet class found in the loaded assemblies whose file exists; others are skipped.</summary>
        public void Load()
        {
            lists.Clear();
            keyed.Clear();
            var sheetTypes = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => !t.IsAbstract && typeof(EERowDataCollection).IsAssignableFrom(t));
            foreach (Type sheetType in sheetTypes)
            {
                string file = Path.Combine(DataFolder, sheetType.Name + ".json");
                if (File.Exists(file))
                    LoadSheet(sheetType, File.ReadAllText(file));
            }
        }

        private void LoadSheet(Type sheetType, string json)
        {
            var sheet = (EERowDataCollection)Activator.CreateInstance(sheetType, true);
            try { JsonConvert.PopulateObject(json, sheet, UnitySerialized.Settings); }
            catch (JsonException e) { throw new InvalidDataException("EasyExcel/" + sheetType.Name + ".json: " + e.Message, e); }
            int count = sheet.GetDataCount();
            for (int i = 0; i < count; i++)
                UnitySerialized.FillNulls(sheet.GetData(i));
            sheet.OnAfterSerialized();

            FieldInfo elementsField = UnitySerialized.Fields(sheetType).First(f => f.Name == "elements");
            Type rowType = elementsField.FieldType.GetGenericArguments()[0];
            FieldInfo keyField = UnitySerialized.Fields(rowType).FirstOrDefault(f => f.IsDefined(typeof(EEKeyFieldAttribute), true));
            var list = new List<EERowData>();
            var index = new Dictionary<object, EERowData>();
            for (int i = 0; i < count; i++)
            {
                EERowData row = sheet.GetData(i);
                list.Add(row);
                object key = row != null && keyField != null ? keyField.GetValue(row) : null;
                if (key != null && !index.ContainsKey(key))
                    index.Add(key, row); // the first row of a repeated key wins
            }
            lists[rowType] = list;
            keyed[rowType] = index;
        }

        /// <summary>The row whose [EEKeyField] equals key; null when missing or when the key column is not an int.</summary>
        public T Get<T>(int key) where T : EERowData => Find<T>(key);

        /// <summary>The row whose [EEKeyField] equals key; null when missing or when the key column is not a string.</summary>
        public T Get<T>(string key) where T : EERowData => key == null ? null : Find<T>(key);

        private T Find<T>(object key) where T : EERowData
        {
            return keyed.TryGetValue(typeof(T), out var index) && index.TryGetValue(key, out var row) ? row as T : null;
        }

        /// <summary>A new list of the sheet's rows in sheet order; null when the sheet was not loaded.</summary>
        public List<T> GetList<T>() where T : EERowData
        {
            return lists.TryGetValue(typeof(T), out var list) ? list.Cast<T>().ToList() : null;
        }
    }

    /// <summary>Unity's serialization rules for the sheet files: public and [SerializeField] instance fields only.</summary>
    internal static class UnitySerialized
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new Resolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            DateParseHandling = DateParseHandling.None, // date-like text in a string field stays as written
            MissingMemberHandling = MissingMemberHandling.Error, // a misspelt column name is reported, not dropped
        };

        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
                        yield return f;
        }

        /// <summary>As Unity does: a serialized string, array or list missing from the file is empty, not null.</summary>
        public static void FillNulls(object row)
        {
            if (row == null) return;
            foreach (FieldInfo f in Fields(row.GetType()))
            {
                if (f.GetValue(row) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(row, "");
                else if (f.FieldType.IsArray) f.SetValue(row, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(row, Activator.CreateInstance(f.FieldType));
            }
        }

        private class Resolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) => Fields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = true;
                p.Writable = true;
                return p;
            }
        }
    }
}
