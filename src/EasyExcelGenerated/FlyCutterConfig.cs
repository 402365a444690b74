// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// This row mixes column types. RefreshTime, Reward and ViewReward are floats, while Count,
    /// MaxTimes and StarCutter are ints, so only those three float columns can hold fractional
    /// values.
    /// </summary>
    [System.Serializable]
    public class FlyCutterConfig : EERowData
    {
        /// <summary>
        /// _Id is the EEKeyField column, and uniqueness is not checked in this class.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private int _Count;
        [SerializeField] private float _RefreshTime;
        [SerializeField] private int _MaxTimes;
        [SerializeField] private float _Reward;
        [SerializeField] private float _ViewReward;
        [SerializeField] private int _StarCutter;

        public int Id
        {
            get { return _Id; }
        }

        public int Count
        {
            get { return _Count; }
        }

        public float RefreshTime
        {
            get { return _RefreshTime; }
        }

        public int MaxTimes
        {
            get { return _MaxTimes; }
        }

        public float Reward
        {
            get { return _Reward; }
        }

        public float ViewReward
        {
            get { return _ViewReward; }
        }

        public int StarCutter
        {
            get { return _StarCutter; }
        }

        /// <summary>
        /// Empty because the row derives nothing from its fields once loaded.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// A list-backed collection of FlyCutterConfig rows, kept in insertion order.
    /// </summary>
    public class 外围配置_FlyCutterConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<FlyCutterConfig> elements = new List<FlyCutterConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast stores null for any row that is not a FlyCutterConfig.
            elements.Add(data as FlyCutterConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // The index must lie between 0 and GetDataCount() minus 1, or the List indexer throws.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
