// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row with six int columns, exposed through get-only properties.
    /// </summary>
    [System.Serializable]
    public class RedSection : EERowData
    {
        /// <summary>
        /// _ID is the EEKeyField column, and duplicate values are not caught in this class.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _ID;
        [SerializeField] private int _Section;
        /// <summary>
        /// Min/Max and MinComfort/MaxComfort form two int ranges. Nothing here checks that Min is
        /// at most Max or that MinComfort is at most MaxComfort.
        /// </summary>
        [SerializeField] private int _Min;
        [SerializeField] private int _Max;
        [SerializeField] private int _MinComfort;
        [SerializeField] private int _MaxComfort;

        public int ID
        {
            get { return _ID; }
        }

        public int Section
        {
            get { return _Section; }
        }

        public int Min
        {
            get { return _Min; }
        }

        public int Max
        {
            get { return _Max; }
        }

        public int MinComfort
        {
            get { return _MinComfort; }
        }

        public int MaxComfort
        {
            get { return _MaxComfort; }
        }

        /// <summary>
        /// Empty because the row derives nothing after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps RedSection rows in insertion order for indexed access.
    /// </summary>
    public class RedWithdrawConfig_RedSection_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<RedSection> elements = new List<RedSection>();

        public override void AddData(EERowData data)
        {
            // The as cast turns a row of another type into a stored null.
            elements.Add(data as RedSection);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Valid indexes run from 0 to Count minus 1, and others throw
            // ArgumentOutOfRangeException.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
