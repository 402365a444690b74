/*
 * Holds one row of the guest-speech sheet and the collection that stores the sheet's rows. Each
 * value sits in a private serialized field behind a get-only property, so game code cannot change
 * a loaded row. The collection appends rows through AddData and hands them back by index; its
 * OnAfterSerialized passes the call on to every row, and the row's own OnAfterSerialized does
 * nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// One guest speech line, grouped by MainType (DuBaiMainType) and Type (DuBaiType);
    /// NeedGet 0 shows Talk as it is, otherwise {0} is filled in.
    /// </summary>
    [Serializable]
    public class CustomerTalkConfig : EasyExcel.EERowData
    {
        /// <summary>
        /// The row key for EasyExcel is the integer Id.
        /// </summary>
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _MainType;
        [SerializeField]
        private int _Type;
        [SerializeField]
        private int _NeedGet;
        [SerializeField]
        private string _Talk;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public int MainType
        {
            get
            {
                return _MainType;
            }
        }
        public int Type
        {
            get
            {
                return _Type;
            }
        }
        public int NeedGet
        {
            get
            {
                return _NeedGet;
            }
        }
        public string Talk
        {
            get
            {
                return _Talk;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class CustomerTalkConfig_CustomerTalkConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<CustomerTalkConfig> elements = new List<CustomerTalkConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // The as cast turns a row of another type into null, and that null is stored in the
            // list.
            elements.Add(data as CustomerTalkConfig);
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
