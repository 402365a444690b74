/*
 * Holds two read-only row types, AssistantConfig and UpAssisConfig, each paired with a sheet class
 * that keeps its rows in a list Unity serializes. Row values sit in private SerializeField fields.
 * No member here assigns them, so they come from deserialization and are read only through
 * getters. Each sheet appends rows in AddData, returns them by count and index, and forwards
 * OnAfterSerialized to every row it holds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class AssistantConfig : EasyExcel.EERowData
    {
        /// <summary>
        /// Key column of this row type, stored as an int; UpAssisConfig below uses a string key
        /// instead.
        /// </summary>
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private string _Name;
        [SerializeField]
        private string _Des;
        [SerializeField]
        private int[] _LockCond;
        [SerializeField]
        private int[] _LockCondNum;
        [SerializeField]
        private int _HireTimes;
        [SerializeField]
        private string _UiImg;
        [SerializeField]
        private string _DataAsset;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public string Name
        {
            get
            {
                return _Name;
            }
        }
        public string Des
        {
            get
            {
                return _Des;
            }
        }
        /// <summary>
        /// Returns the stored array itself, not a copy, so a caller writing into LockCond or
        /// LockCondNum changes the row for every later reader.
        /// </summary>
        public int[] LockCond
        {
            get
            {
                return _LockCond;
            }
        }
        public int[] LockCondNum
        {
            get
            {
                return _LockCondNum;
            }
        }
        public int HireTimes
        {
            get
            {
                return _HireTimes;
            }
        }
        public string UiImg
        {
            get
            {
                return _UiImg;
            }
        }
        public string DataAsset
        {
            get
            {
                return _DataAsset;
            }
        }
        /// <summary>
        /// Empty hook: these rows keep no derived state, so nothing is rebuilt after serialization,
        /// though the sheet still calls it once per row.
        /// </summary>
        public override void OnAfterSerialized()
        {
        }
    }
    public class AssistantConfig_AssistantConfig_Sheet : EasyExcel.EERowDataCollection
    {
        /// <summary>
        /// Private but tagged SerializeField, so Unity stores the rows with the sheet. The
        /// initializer means a new sheet reports GetDataCount() == 0 before any AddData.
        /// </summary>
        [SerializeField]
        List<AssistantConfig> elements = new List<AssistantConfig>();
        /// <summary>
        /// Casts with as, so a row of any other EERowData type is appended as a null entry rather
        /// than rejected. OnAfterSerialized would then throw NullReferenceException at that entry.
        /// </summary>
        public override void AddData(EasyExcel.EERowData data)
        {
            elements.Add(data as AssistantConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        /// <summary>
        /// Indexes the list directly: rows come back in AddData order, and an index below 0 or at
        /// least GetDataCount() throws ArgumentOutOfRangeException.
        /// </summary>
        public override EasyExcel.EERowData GetData(int index)
        {
            return elements[index];
        }
        public override void OnAfterSerialized()
        {
            // Walks rows by index in insertion order; with an empty list the body never runs.
            for(int i = 0;i < elements.Count;i++)
            {
                elements[i].OnAfterSerialized();
            }
        }
    }
    [Serializable]
    public class UpAssisConfig : EasyExcel.EERowData
    {
        /// <summary>
        /// The key here is a string, while AssistId on the same row is an int, so the two cannot be
        /// compared without converting one of them.
        /// </summary>
        [EasyExcel.EEKeyField]
        [SerializeField]
        private string _Id;
        [SerializeField]
        private int _Level;
        [SerializeField]
        private int _AssistId;
        [SerializeField]
        private int _UpCostMon;
        [SerializeField]
        private int _FunTimes;
        [SerializeField]
        private int _RestTimes;
        [SerializeField]
        private int _FunNum;
        public string Id
        {
            get
            {
                return _Id;
            }
        }
        public int Level
        {
            get
            {
                return _Level;
            }
        }
        public int AssistId
        {
            get
            {
                return _AssistId;
            }
        }
        public int UpCostMon
        {
            get
            {
                return _UpCostMon;
            }
        }
        public int FunTimes
        {
            get
            {
                return _FunTimes;
            }
        }
        public int RestTimes
        {
            get
            {
                return _RestTimes;
            }
        }
        public int FunNum
        {
            get
            {
                return _FunNum;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class AssistantConfig_UpAssisConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<UpAssisConfig> elements = new List<UpAssisConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            elements.Add(data as UpAssisConfig);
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
}
