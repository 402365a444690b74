/*
 * Holds one row of the red-packet ecpm sheet and the collection of those rows. A row pairs an
 * integer threshold with two float values, RewNum and NorNum, all read-only once loaded. The
 * collection appends rows through AddData and returns them by index; its OnAfterSerialized calls
 * every row's, which is empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// Red-packet factor by ad ecpm: the highest EcpmMin below the ecpm applies.
    /// </summary>
    [Serializable]
    public class WalletEcpm : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _EcpmMin;
        [SerializeField]
        private float _RewNum;
        [SerializeField]
        private float _NorNum;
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
        public float RewNum
        {
            get
            {
                return _RewNum;
            }
        }
        public float NorNum
        {
            get
            {
                return _NorNum;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class WalletEcpm_WalletEcpm_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<WalletEcpm> elements = new List<WalletEcpm>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // The as cast gives null for a row that is not a WalletEcpm, and that null is stored.
            elements.Add(data as WalletEcpm);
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
