// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One task row with nine columns behind get-only properties.
    /// </summary>
    [System.Serializable]
    public class TaskConfig : EERowData
    {
        /// <summary>
        /// The EEKeyField column here is _TaskId, so rows are keyed by TaskId. Nothing in this
        /// class checks it for duplicates.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _TaskId;
        [SerializeField] private int _TaskType;
        [SerializeField] private int _TaskPars;
        [SerializeField] private int _ParsTime;
        /// <summary>
        /// _TaskDes and _TaskName are separate string columns, and nothing ties one to the other.
        /// </summary>
        [SerializeField] private string _TaskDes;
        [SerializeField] private int _RewType;
        /// <summary>
        /// _GetRew is a float, so fractional reward amounts are kept, while _RewType stays an int.
        /// </summary>
        [SerializeField] private float _GetRew;
        [SerializeField] private string _TaskName;
        /// <summary>
        /// _NeedOpen is a plain int, and no range is enforced in this code.
        /// </summary>
        [SerializeField] private int _NeedOpen;

        public int TaskId
        {
            get { return _TaskId; }
        }

        public int TaskType
        {
            get { return _TaskType; }
        }

        public int TaskPars
        {
            get { return _TaskPars; }
        }

        public int ParsTime
        {
            get { return _ParsTime; }
        }

        public string TaskDes
        {
            get { return _TaskDes; }
        }

        public int RewType
        {
            get { return _RewType; }
        }

        public float GetRew
        {
            get { return _GetRew; }
        }

        public string TaskName
        {
            get { return _TaskName; }
        }

        public int NeedOpen
        {
            get { return _NeedOpen; }
        }

        /// <summary>
        /// Empty because no column is rebuilt after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// A list of TaskConfig rows in the order AddData appended them.
    /// </summary>
    public class TaskConfig_TaskConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<TaskConfig> elements = new List<TaskConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast turns a row of any other type into a stored null.
            elements.Add(data as TaskConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Valid indexes are 0 to Count minus 1, and others throw from the List indexer.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
