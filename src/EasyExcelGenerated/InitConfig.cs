/*
 * Defines two row types, DetailListConfig and InitConfig, each with a matching sheet class that
 * holds its rows in a list Unity serializes. All values are ints held in private serialized fields
 * and exposed read-only. Each sheet appends rows through AddData, returns them by index, and
 * passes OnAfterSerialized on to every row it holds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class DetailListConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _Type;
        [SerializeField]
        private int _MainType;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public int Type
        {
            get
            {
                return _Type;
            }
        }
        public int MainType
        {
            get
            {
                return _MainType;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class InitConfig_DetailListConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<DetailListConfig> elements = new List<DetailListConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // as turns a row of any other type into null, which is appended and would make
            // OnAfterSerialized below throw NullReferenceException.
            elements.Add(data as DetailListConfig);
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
    public class InitConfig : EasyExcel.EERowData
    {
        /// <summary>
        /// InitConfig is keyed by EquipType rather than by an Id field, so the first of its two
        /// ints is the key column.
        /// </summary>
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _EquipType;
        [SerializeField]
        private int _EquipId;
        public int EquipType
        {
            get
            {
                return _EquipType;
            }
        }
        public int EquipId
        {
            get
            {
                return _EquipId;
            }
        }
        /// <summary>
        /// Nothing derived to rebuild; the member exists only because the base type declares it for
        /// override.
        /// </summary>
        public override void OnAfterSerialized()
        {
        }
    }
    public class InitConfig_InitConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<InitConfig> elements = new List<InitConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            elements.Add(data as InitConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // Indexes the list directly, so rows come back in AddData order and bad indexes throw
            // ArgumentOutOfRangeException.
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
