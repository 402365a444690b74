// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row of the RedWithdrawConfig_LuckySection_Sheet collection, made of four int columns
    /// behind get-only properties.
    /// </summary>
    [System.Serializable]
    public class LuckySection : EERowData
    {
        /// <summary>
        /// _id is the EEKeyField column, and duplicate ids are not rejected here.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _id;
        [SerializeField] private int _redIcon;
        /// <summary>
        /// _nearQuota and _bigQuota are separate ints, and nothing in this class relates one to the
        /// other.
        /// </summary>
        [SerializeField] private int _nearQuota;
        [SerializeField] private int _bigQuota;

        public int id
        {
            get { return _id; }
        }

        public int redIcon
        {
            get { return _redIcon; }
        }

        public int nearQuota
        {
            get { return _nearQuota; }
        }

        public int bigQuota
        {
            get { return _bigQuota; }
        }

        /// <summary>
        /// Empty because no value is computed from the columns after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps the LuckySection rows in the order AddData received them.
    /// </summary>
    public class RedWithdrawConfig_LuckySection_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<LuckySection> elements = new List<LuckySection>();

        public override void AddData(EERowData data)
        {
            // Any row that is not a LuckySection is stored as null by the as cast.
            elements.Add(data as LuckySection);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Valid indexes are 0 to GetDataCount() minus 1, and any other index throws from the
            // List indexer.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
