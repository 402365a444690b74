/*
 * Holds one row of the piggy-bank ecpm sheet and the collection of those rows. Each row pairs a
 * threshold with a float factor, both read-only once loaded. The collection stores rows in the
 * order AddData gets them and returns them by index; its OnAfterSerialized calls each row's, which
 * is empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// Piggy-bank factor by ad ecpm: the highest EcpmMin below the ecpm applies.
    /// </summary>
    [Serializable]
    public class PigConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _EcpmMin;
        [SerializeField]
        private float _GetNum;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public int EcpmMin
        {
            get
            {
                return _EcpmMin;
            }
        }
        public float GetNum
        {
            get
            {
                return _GetNum;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class PigConfig_PigConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<PigConfig> elements = new List<PigConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // The as cast gives null for any row that is not a PigConfig, and that null is stored.
            elements.Add(data as PigConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // An index outside 0 to GetDataCount() - 1 throws ArgumentOutOfRangeException.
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
