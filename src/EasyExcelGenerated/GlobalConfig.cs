/*
 * Defines GlobalConfig rows keyed by a string ID, each carrying one string value and one float
 * array. A sheet class stores these rows in a serialized list and forwards OnAfterSerialized to
 * every row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class GlobalConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private string _ID;
        [SerializeField]
        private string _StringVal;
        /// <summary>
        /// FloatVal returns this array by reference. Nothing here fixes its length, so each row may
        /// carry a different number of values.
        /// </summary>
        [SerializeField]
        private float[] _FloatVal;
        public string ID
        {
            get
            {
                return _ID;
            }
        }
        public string StringVal
        {
            get
            {
                return _StringVal;
            }
        }
        public float[] FloatVal
        {
            get
            {
                return _FloatVal;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class GlobalConfig_GlobalConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<GlobalConfig> elements = new List<GlobalConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            elements.Add(data as GlobalConfig);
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
                // Visits rows in the order AddData stored them; with no rows the loop body never
                // runs.
                elements[i].OnAfterSerialized();
            }
        }
    }
}
