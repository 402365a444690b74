/*
 * Holds one row of the withdrawal sheet and the collection of those rows. A row keeps a string
 * key, an amount, a daily count and an array of keys, all behind get-only properties. The
 * collection appends rows through AddData, returns them by index and forwards OnAfterSerialized to
 * each row, where it does nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// One withdrawal tier: Mon yuan, GetNum withdrawals a day, one payout key per withdrawal.
    /// </summary>
    [Serializable]
    public class WalletConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private string _Id;
        [SerializeField]
        private float _Mon;
        [SerializeField]
        private int _GetNum;
        /// <summary>
        /// Keys hands out the row's own array, so a caller that writes into an element changes the
        /// loaded row itself.
        /// </summary>
        [SerializeField]
        private string[] _Keys;
        public string Id
        {
            get
            {
                return _Id;
            }
        }
        public float Mon
        {
            get
            {
                return _Mon;
            }
        }
        public int GetNum
        {
            get
            {
                return _GetNum;
            }
        }
        public string[] Keys
        {
            get
            {
                return _Keys;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class WalletConfig_WalletConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<WalletConfig> elements = new List<WalletConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // The as cast gives null for a row of another type, and that null is stored.
            elements.Add(data as WalletConfig);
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
