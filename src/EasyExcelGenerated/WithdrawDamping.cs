// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// This row has the same four columns as VideoDamping, but min and max are floats here instead
    /// of ints.
    /// </summary>
    [System.Serializable]
    public class WithdrawDamping : EERowData
    {
        /// <summary>
        /// _id carries EEKeyField, and duplicate ids are not caught in this class.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _id;
        /// <summary>
        /// Nothing checks that _min is at most _max, or that either is set at all.
        /// </summary>
        [SerializeField] private float _min;
        [SerializeField] private float _max;
        [SerializeField] private int _scale;

        public int id
        {
            get { return _id; }
        }

        public float min
        {
            get { return _min; }
        }

        public float max
        {
            get { return _max; }
        }

        public int scale
        {
            get { return _scale; }
        }

        /// <summary>
        /// Empty because nothing is derived after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps WithdrawDamping rows in the order AddData appended them.
    /// </summary>
    public class RedWithdrawConfig_WithdrawDamping_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<WithdrawDamping> elements = new List<WithdrawDamping>();

        public override void AddData(EERowData data)
        {
            // The as cast makes a row of any other type go into the list as null.
            elements.Add(data as WithdrawDamping);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // The index must be in 0 to Count minus 1, or ArgumentOutOfRangeException is thrown.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
