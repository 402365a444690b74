// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// A daily task row with nine columns. It has rewardType where AchievementConfig has getType,
    /// and it adds cdTime.
    /// </summary>
    [System.Serializable]
    public class DayTaskConfig : EERowData
    {
        /// <summary>
        /// _Id is the EEKeyField column, and nothing in this class rejects duplicate Id values.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private int _type;
        [SerializeField] private string _taskText;
        [SerializeField] private int _rewardType;
        [SerializeField] private int _taskCount;
        [SerializeField] private int _jump;
        [SerializeField] private int _reward;
        [SerializeField] private int _videoReward;
        /// <summary>
        /// _cdTime is a plain int with no unit attached in this code, so its meaning is up to
        /// whatever reads it.
        /// </summary>
        [SerializeField] private int _cdTime;

        public int Id
        {
            get { return _Id; }
        }

        public int type
        {
            get { return _type; }
        }

        public string taskText
        {
            get { return _taskText; }
        }

        public int rewardType
        {
            get { return _rewardType; }
        }

        public int taskCount
        {
            get { return _taskCount; }
        }

        public int jump
        {
            get { return _jump; }
        }

        public int reward
        {
            get { return _reward; }
        }

        public int videoReward
        {
            get { return _videoReward; }
        }

        public int cdTime
        {
            get { return _cdTime; }
        }

        /// <summary>
        /// Empty because no column is derived from another after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// AddData appends rows, GetDataCount and GetData give indexed reads, and OnAfterSerialized
    /// passes the hook on to each row.
    /// </summary>
    public class 外围配置_DayTaskConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<DayTaskConfig> elements = new List<DayTaskConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast makes a row of another type arrive in the list as null.
            elements.Add(data as DayTaskConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Reads outside 0 to Count minus 1 throw ArgumentOutOfRangeException from the List
            // indexer.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
