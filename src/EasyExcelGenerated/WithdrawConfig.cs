// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row with an int key, an int withdrawType, a float gold, an int cost and a string key
    /// column.
    /// </summary>
    [System.Serializable]
    public class WithdrawConfig : EERowData
    {
        /// <summary>
        /// _id is the EEKeyField column, and nothing in this class checks it for duplicates.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _id;
        [SerializeField] private int _withdrawType;
        /// <summary>
        /// _gold is a float and can hold fractions, while _cost is an int.
        /// </summary>
        [SerializeField] private float _gold;
        [SerializeField] private int _cost;
        /// <summary>
        /// _key is an ordinary string column, separate from the EEKeyField column _id.
        /// </summary>
        [SerializeField] private string _key;

        public int id
        {
            get { return _id; }
        }

        public int withdrawType
        {
            get { return _withdrawType; }
        }

        public float gold
        {
            get { return _gold; }
        }

        public int cost
        {
            get { return _cost; }
        }

        public string key
        {
            get { return _key; }
        }

        /// <summary>
        /// Empty because the row keeps only its serialized values.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// A list of WithdrawConfig rows in insertion order.
    /// </summary>
    public class RedWithdrawConfig_WithdrawConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<WithdrawConfig> elements = new List<WithdrawConfig>();

        public override void AddData(EERowData data)
        {
            // A row that is not a WithdrawConfig is appended as null by the as cast.
            elements.Add(data as WithdrawConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Indexes outside 0 to GetDataCount() minus 1 make the List indexer throw.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
