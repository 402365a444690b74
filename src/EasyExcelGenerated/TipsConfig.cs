// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// This row is keyed by _Id, and _Type is an ordinary column. In LoadTipsConfig, Type itself is
    /// the key.
    /// </summary>
    [System.Serializable]
    public class TipsConfig : EERowData
    {
        /// <summary>
        /// _Id carries EEKeyField, and nothing here stops two rows from sharing an Id or a Type.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private int _Type;
        [SerializeField] private string _Content;

        public int Id
        {
            get { return _Id; }
        }

        public int Type
        {
            get { return _Type; }
        }

        public string Content
        {
            get { return _Content; }
        }

        /// <summary>
        /// Empty because the row derives nothing after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps TipsConfig rows in insertion order for indexed reads.
    /// </summary>
    public class TipsConfig_TipsConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<TipsConfig> elements = new List<TipsConfig>();

        public override void AddData(EERowData data)
        {
            // A row that is not a TipsConfig becomes null through the as cast and is still
            // appended.
            elements.Add(data as TipsConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // The index must be in 0 to GetDataCount() minus 1, or the List indexer throws.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
