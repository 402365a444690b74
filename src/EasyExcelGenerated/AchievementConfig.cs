// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row of the 外围配置_AchievementConfig_Sheet collection. Unity fills the private
    /// SerializeField fields, and the get-only properties keep a loaded row unchanged by callers.
    /// </summary>
    [System.Serializable]
    public class AchievementConfig : EERowData
    {
        /// <summary>
        /// _Id carries the EEKeyField mark, and nothing in this class checks that two rows have
        /// different Id values.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private int _type;
        [SerializeField] private string _taskText;
        [SerializeField] private int _getType;
        [SerializeField] private int _taskCount;
        [SerializeField] private int _jump;
        [SerializeField] private int _reward;
        [SerializeField] private int _videoReward;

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

        public int getType
        {
            get { return _getType; }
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

        /// <summary>
        /// Empty because the row computes nothing from its columns after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps the AchievementConfig rows in the order AddData received them.
    /// </summary>
    public class 外围配置_AchievementConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<AchievementConfig> elements = new List<AchievementConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast turns a row of any other type into null, and that null is appended like
            // a real row.
            elements.Add(data as AchievementConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Valid indexes run from 0 to GetDataCount() minus 1, and any other index makes the
            // List indexer throw ArgumentOutOfRangeException.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
