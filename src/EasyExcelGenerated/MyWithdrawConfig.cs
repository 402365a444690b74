// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row with an int key, a float Money value, and two int array columns.
    /// </summary>
    [System.Serializable]
    public class MyWithdrawConfig : EERowData
    {
        [EEKeyField]
        [SerializeField] private int _Id;
        /// <summary>
        /// _Keys and _Star can have different lengths in each row, and nothing here checks one
        /// against the other.
        /// </summary>
        [SerializeField] private int[] _Keys;
        [SerializeField] private float _Money;
        [SerializeField] private int[] _Star;

        public int Id
        {
            get { return _Id; }
        }

        /// <summary>
        /// Returns the stored array itself, so writing into it changes the loaded row for every
        /// later reader. The same holds for Star.
        /// </summary>
        public int[] Keys
        {
            get { return _Keys; }
        }

        public float Money
        {
            get { return _Money; }
        }

        public int[] Star
        {
            get { return _Star; }
        }

        public override void OnAfterSerialized()
        {

        }
    }

    public class WithdrawConfig_MyWithdrawConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<MyWithdrawConfig> elements = new List<MyWithdrawConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast turns a row of another type into a stored null.
            elements.Add(data as MyWithdrawConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Reads outside 0 to Count minus 1 throw ArgumentOutOfRangeException.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
