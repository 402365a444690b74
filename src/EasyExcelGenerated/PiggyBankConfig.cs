/*
 * Defines two row types, each with its own sheet class that stores rows in a list Unity
 * serializes. PiggBankKeys holds two string values keyed by money, and PiggyBankSection is keyed
 * by an int type and carries three int arrays. Deserialization sets the values in private fields,
 * and getters read them. Sheets append rows in AddData, return them by index, and forward
 * OnAfterSerialized to each row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class PiggBankKeys : EasyExcel.EERowData
    {
        /// <summary>
        /// The key is a string, so an entry that looks numeric is kept as text and is not parsed
        /// here.
        /// </summary>
        [EasyExcel.EEKeyField]
        [SerializeField]
        private string _money;
        [SerializeField]
        private string _key;
        public string money
        {
            get
            {
                return _money;
            }
        }
        public string key
        {
            get
            {
                return _key;
            }
        }
        /// <summary>
        /// No derived data to rebuild after serialization, so this per-row hook is empty.
        /// </summary>
        public override void OnAfterSerialized()
        {
        }
    }
    public class PiggyBankConfig_PiggBankKeys_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<PiggBankKeys> elements = new List<PiggBankKeys>();
        public override void AddData(EasyExcel.EERowData data)
        {
            elements.Add(data as PiggBankKeys);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            return elements[index];
        }
        public override void OnAfterSerialized()
        {
            for(int i = 0;i < elements.Count;i++)
            {
                elements[i].OnAfterSerialized();
            }
        }
    }
    [Serializable]
    public class PiggyBankSection : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _type;
        /// <summary>
        /// pigIcon, min and max are independent arrays whose getters return the stored instances;
        /// this class does not relate their lengths to one another.
        /// </summary>
        [SerializeField]
        private int[] _pigIcon;
        [SerializeField]
        private int[] _min;
        [SerializeField]
        private int[] _max;
        public int type
        {
            get
            {
                return _type;
            }
        }
        public int[] pigIcon
        {
            get
            {
                return _pigIcon;
            }
        }
        public int[] min
        {
            get
            {
                return _min;
            }
        }
        public int[] max
        {
            get
            {
                return _max;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class PiggyBankConfig_PiggyBankSection_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<PiggyBankSection> elements = new List<PiggyBankSection>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // Input that is not a PiggyBankSection becomes null through the as cast and is
            // appended anyway.
            elements.Add(data as PiggyBankSection);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // Out-of-range indexes throw ArgumentOutOfRangeException from the list.
            return elements[index];
        }
        public override void OnAfterSerialized()
        {
            for(int i = 0;i < elements.Count;i++)
            {
                elements[i].OnAfterSerialized();
            }
        }
    }
}
