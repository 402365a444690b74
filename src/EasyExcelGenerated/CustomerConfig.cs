/*
 * Defines the CustomerConfig row, whose values Unity deserialization puts into private fields that
 * getters expose read-only. A sheet class collects these rows in a serialized list. The sheet
 * accepts rows through AddData, returns them by index and count, and forwards OnAfterSerialized to
 * each row in order.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class CustomerConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private string _Name;
        [SerializeField]
        private string[] _Foods;
        [SerializeField]
        private int[] _FoodsPro;
        [SerializeField]
        private string _Icon;
        [SerializeField]
        private int _Star;
        /// <summary>
        /// Stored as float, unlike the int scalars Star, Order and IsNor, so fractional values keep
        /// their fraction.
        /// </summary>
        [SerializeField]
        private float _GetGold;
        [SerializeField]
        private int _Order;
        [SerializeField]
        private string _DataAsset;
        [SerializeField]
        private int _IsNor;
        [SerializeField]
        private string _VegId;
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
        /// <summary>
        /// Returns the stored array instance, not a copy; edits made through this getter are seen
        /// by every other reader of the row.
        /// </summary>
        public string[] Foods
        {
            get
            {
                return _Foods;
            }
        }
        public int[] FoodsPro
        {
            get
            {
                return _FoodsPro;
            }
        }
        public string Icon
        {
            get
            {
                return _Icon;
            }
        }
        public int Star
        {
            get
            {
                return _Star;
            }
        }
        public float GetGold
        {
            get
            {
                return _GetGold;
            }
        }
        public int Order
        {
            get
            {
                return _Order;
            }
        }
        public string DataAsset
        {
            get
            {
                return _DataAsset;
            }
        }
        public int IsNor
        {
            get
            {
                return _IsNor;
            }
        }
        public string VegId
        {
            get
            {
                return _VegId;
            }
        }
        /// <summary>
        /// No derived state to rebuild, so the per-row hook is empty.
        /// </summary>
        public override void OnAfterSerialized()
        {
        }
    }
    public class CustomerConfig_CustomerConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<CustomerConfig> elements = new List<CustomerConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // as yields null for an argument that is not a CustomerConfig, and that null is
            // appended to the list unchanged.
            elements.Add(data as CustomerConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // Throws ArgumentOutOfRangeException for an index below 0 or at least GetDataCount().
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
