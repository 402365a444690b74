/*
 * Holds one row of the red-packet cash sheet and the collection of those rows. Each row pairs an
 * integer threshold with a float factor, both read-only once loaded. The collection appends rows
 * through AddData and returns them by index; its OnAfterSerialized reaches every row, where it
 * does nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// Red-packet factor by cash earned: the highest WxMin reached applies.
    /// </summary>
    [Serializable]
    public class WalletWx : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _WxMin;
        [SerializeField]
        private float _GetNum;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public int WxMin
        {
            get
            {
                return _WxMin;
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
    public class WalletWx_WalletWx_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<WalletWx> elements = new List<WalletWx>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // The as cast gives null for a row that is not a WalletWx, and that null is stored.
            elements.Add(data as WalletWx);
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
