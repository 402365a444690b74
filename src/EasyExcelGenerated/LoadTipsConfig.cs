// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// A two-column row whose EEKeyField column is _Type, so Type acts as the key.
    /// </summary>
    [System.Serializable]
    public class LoadTipsConfig : EERowData
    {
        /// <summary>
        /// Nothing in this class stops two rows from having the same Type.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Type;
        [SerializeField] private string _Content;

        public int Type
        {
            get { return _Type; }
        }

        public string Content
        {
            get { return _Content; }
        }

        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// The name begins with TipsConfig_, but this collection holds LoadTipsConfig rows, not the
    /// TipsConfig class.
    /// </summary>
    public class TipsConfig_LoadTipsConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<LoadTipsConfig> elements = new List<LoadTipsConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast makes a row of another type go into the list as null.
            elements.Add(data as LoadTipsConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Indexes outside 0 to Count minus 1 throw ArgumentOutOfRangeException.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
