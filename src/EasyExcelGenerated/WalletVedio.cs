/*
 * Holds one row of the red-packet ad-count sheet and the collection of those rows. Each row pairs
 * a threshold count with a float factor, both read-only once loaded. The collection keeps rows in
 * the order AddData gets them, returns them by index, and forwards OnAfterSerialized to each row,
 * where it does nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// Red-packet factor by ads watched: the highest VedioMin reached applies.
    /// </summary>
    [Serializable]
    public class WalletVedio : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _VedioMin;
        [SerializeField]
        private float _GetNum;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public int VedioMin
        {
            get
            {
                return _VedioMin;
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
    public class WalletVedio_WalletVedio_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<WalletVedio> elements = new List<WalletVedio>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // The as cast gives null for a row that is not a WalletVedio, and that null is stored.
            elements.Add(data as WalletVedio);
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
