// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row with an int key, an int StarNum, and two float columns, MonNum and StealNum.
    /// </summary>
    [System.Serializable]
    public class StarTMConfig : EERowData
    {
        /// <summary>
        /// _Id is marked with EEKeyField, and nothing in this class checks that ids are unique.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private int _StarNum;
        /// <summary>
        /// _MonNum and _StealNum are floats, so fractional values are kept, while _StarNum is an
        /// int.
        /// </summary>
        [SerializeField] private float _MonNum;
        [SerializeField] private float _StealNum;

        public int Id
        {
            get { return _Id; }
        }

        public int StarNum
        {
            get { return _StarNum; }
        }

        public float MonNum
        {
            get { return _MonNum; }
        }

        public float StealNum
        {
            get { return _StealNum; }
        }

        /// <summary>
        /// Empty because the row keeps only its serialized values.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps StarTMConfig rows in insertion order and reads them back by index.
    /// </summary>
    public class StarTMConfig_StarTMConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<StarTMConfig> elements = new List<StarTMConfig>();

        public override void AddData(EERowData data)
        {
            // A row of another type is appended as null through the as cast.
            elements.Add(data as StarTMConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Reads outside 0 to GetDataCount() minus 1 throw ArgumentOutOfRangeException.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
