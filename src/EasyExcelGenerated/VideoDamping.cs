// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row with four int columns: an id key, a min/max pair and a scale.
    /// </summary>
    [System.Serializable]
    public class VideoDamping : EERowData
    {
        /// <summary>
        /// _id is the EEKeyField column, and duplicate ids are not rejected here.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _id;
        /// <summary>
        /// _min and _max are ints, and nothing checks that min is at most max.
        /// </summary>
        [SerializeField] private int _min;
        [SerializeField] private int _max;
        [SerializeField] private int _scale;

        public int id
        {
            get { return _id; }
        }

        public int min
        {
            get { return _min; }
        }

        public int max
        {
            get { return _max; }
        }

        public int scale
        {
            get { return _scale; }
        }

        /// <summary>
        /// Empty because no value is computed from the columns after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps VideoDamping rows in the order AddData received them.
    /// </summary>
    public class RedWithdrawConfig_VideoDamping_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<VideoDamping> elements = new List<VideoDamping>();

        public override void AddData(EERowData data)
        {
            // The as cast stores null for any row of another type.
            elements.Add(data as VideoDamping);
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
