// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row with an int key, an int linesId, a float progressAlue and two float array columns.
    /// </summary>
    [System.Serializable]
    public class RedSchduleSection : EERowData
    {
        /// <summary>
        /// _id carries EEKeyField, and nothing in this class checks for duplicates.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _id;
        [SerializeField] private int _linesId;
        [SerializeField] private float _progressAlue;
        /// <summary>
        /// _min and _max are separate arrays. Nothing checks that they have equal length or that
        /// each min entry is not above the matching max entry.
        /// </summary>
        [SerializeField] private float[] _min;
        [SerializeField] private float[] _max;

        public int id
        {
            get { return _id; }
        }

        public int linesId
        {
            get { return _linesId; }
        }

        public float progressAlue
        {
            get { return _progressAlue; }
        }

        /// <summary>
        /// Returns the row's own array, so edits through it persist for later readers. The same
        /// holds for max.
        /// </summary>
        public float[] min
        {
            get { return _min; }
        }

        public float[] max
        {
            get { return _max; }
        }

        /// <summary>
        /// Empty because no value is rebuilt after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    public class RedWithdrawConfig_RedSchduleSection_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<RedSchduleSection> elements = new List<RedSchduleSection>();

        public override void AddData(EERowData data)
        {
            // A row of any other type is appended as null through the as cast.
            elements.Add(data as RedSchduleSection);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Reads outside 0 to GetDataCount() minus 1 throw from the List indexer.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
