/*
 * Defines two row types, each with a sheet class that keeps its rows in a list Unity serializes.
 * DynamicRedConfig holds an int id and three floats. LuckyConfig holds an int id, two strings
 * (level and withdrawKey), four ints (luckys, tableType, rewardType and cost) and nine floats
 * (value and item1 to item8). Each sheet appends rows via AddData, returns them by index and
 * forwards OnAfterSerialized. Values reach the private fields only through deserialization, and
 * getters expose them read-only.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class DynamicRedConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _id;
        /// <summary>
        /// value1, value2 and dayWD are plain floats with no range enforced here; whatever the data
        /// holds is returned unchanged.
        /// </summary>
        [SerializeField]
        private float _value1;
        [SerializeField]
        private float _value2;
        [SerializeField]
        private float _dayWD;
        public int id
        {
            get
            {
                return _id;
            }
        }
        public float value1
        {
            get
            {
                return _value1;
            }
        }
        public float value2
        {
            get
            {
                return _value2;
            }
        }
        public float dayWD
        {
            get
            {
                return _dayWD;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class RedWithdrawConfig_DynamicRedConfig_Sheet : EasyExcel.EERowDataCollection
    {
        /// <summary>
        /// Unity serializes this list despite it being private; it starts empty, so GetDataCount()
        /// is 0 until AddData runs.
        /// </summary>
        [SerializeField]
        List<DynamicRedConfig> elements = new List<DynamicRedConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // An argument that is not a DynamicRedConfig is appended as null.
            elements.Add(data as DynamicRedConfig);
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
            // Visits rows in insertion order; does nothing when the list is empty.
            for(int i = 0;i < elements.Count;i++)
            {
                elements[i].OnAfterSerialized();
            }
        }
    }
    [Serializable]
    public class LuckyConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _id;
        /// <summary>
        /// level is stored as a string, not a number, so any numeric use of it needs parsing by the
        /// caller.
        /// </summary>
        [SerializeField]
        private string _level;
        [SerializeField]
        private int _luckys;
        [SerializeField]
        private int _tableType;
        [SerializeField]
        private int _rewardType;
        /// <summary>
        /// _value is a float while cost is an int, so value can hold fractions and cost cannot.
        /// </summary>
        [SerializeField]
        private float _value;
        [SerializeField]
        private int _cost;
        [SerializeField]
        private string _withdrawKey;
        /// <summary>
        /// Eight separate float fields rather than an array, so each item has its own serialized
        /// name and getter; adding a ninth needs a new field and property.
        /// </summary>
        [SerializeField]
        private float _item1;
        [SerializeField]
        private float _item2;
        [SerializeField]
        private float _item3;
        [SerializeField]
        private float _item4;
        [SerializeField]
        private float _item5;
        [SerializeField]
        private float _item6;
        [SerializeField]
        private float _item7;
        [SerializeField]
        private float _item8;
        public int id
        {
            get
            {
                return _id;
            }
        }
        public string level
        {
            get
            {
                return _level;
            }
        }
        public int luckys
        {
            get
            {
                return _luckys;
            }
        }
        public int tableType
        {
            get
            {
                return _tableType;
            }
        }
        public int rewardType
        {
            get
            {
                return _rewardType;
            }
        }
        public float value
        {
            get
            {
                return _value;
            }
        }
        public int cost
        {
            get
            {
                return _cost;
            }
        }
        public string withdrawKey
        {
            get
            {
                return _withdrawKey;
            }
        }
        public float item1
        {
            get
            {
                return _item1;
            }
        }
        public float item2
        {
            get
            {
                return _item2;
            }
        }
        public float item3
        {
            get
            {
                return _item3;
            }
        }
        public float item4
        {
            get
            {
                return _item4;
            }
        }
        public float item5
        {
            get
            {
                return _item5;
            }
        }
        public float item6
        {
            get
            {
                return _item6;
            }
        }
        public float item7
        {
            get
            {
                return _item7;
            }
        }
        public float item8
        {
            get
            {
                return _item8;
            }
        }
        /// <summary>
        /// Empty hook: none of the sixteen fields is recomputed after serialization.
        /// </summary>
        public override void OnAfterSerialized()
        {
        }
    }
    public class RedWithdrawConfig_LuckyConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<LuckyConfig> elements = new List<LuckyConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // The as cast stores null for a row of any other type; OnAfterSerialized below would
            // then throw NullReferenceException on it.
            elements.Add(data as LuckyConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside 0 to GetDataCount() - 1.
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
