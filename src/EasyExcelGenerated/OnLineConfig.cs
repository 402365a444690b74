// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row of the 外围配置_OnLineConfig_Sheet collection, with four int columns behind get-only
    /// properties.
    /// </summary>
    [System.Serializable]
    public class OnLineConfig : EERowData
    {
        /// <summary>
        /// _Id is marked with EEKeyField, and nothing in this class checks that ids are unique.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        /// <summary>
        /// _duration is a plain int, and no unit is fixed by this code.
        /// </summary>
        [SerializeField] private int _duration;
        [SerializeField] private int _reward;
        [SerializeField] private int _videoReward;

        public int Id
        {
            get { return _Id; }
        }

        public int duration
        {
            get { return _duration; }
        }

        public int reward
        {
            get { return _reward; }
        }

        public int videoReward
        {
            get { return _videoReward; }
        }

        /// <summary>
        /// Empty because the row keeps only its serialized values.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// A list of OnLineConfig rows in insertion order, read by index through GetData.
    /// </summary>
    public class 外围配置_OnLineConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<OnLineConfig> elements = new List<OnLineConfig>();

        public override void AddData(EERowData data)
        {
            // A row of any other type arrives as null because of the as cast.
            elements.Add(data as OnLineConfig);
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
