// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row of the 外围配置_ClockInConfig_Sheet collection, holding three int columns behind
    /// get-only properties.
    /// </summary>
    [System.Serializable]
    public class ClockInConfig : EERowData
    {
        /// <summary>
        /// _Id is the column marked with EEKeyField. The separate _day column is not tied to it by
        /// anything here.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private int _day;
        [SerializeField] private int _reward;

        public int Id
        {
            get { return _Id; }
        }

        public int day
        {
            get { return _day; }
        }

        public int reward
        {
            get { return _reward; }
        }

        public override void OnAfterSerialized()
        {

        }
    }

    public class 外围配置_ClockInConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<ClockInConfig> elements = new List<ClockInConfig>();

        public override void AddData(EERowData data)
        {
            // A row that is not a ClockInConfig is stored as null because of the as cast.
            elements.Add(data as ClockInConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            // Runs each row's hook in list order, and a null entry left by AddData would throw
            // here.
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
