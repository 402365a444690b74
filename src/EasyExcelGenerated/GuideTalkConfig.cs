// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// A two-column row that pairs an int Id with a Des string, both behind get-only properties.
    /// </summary>
    [System.Serializable]
    public class GuideTalkConfig : EERowData
    {
        /// <summary>
        /// _Id is marked with EEKeyField, and nothing here prevents two rows from sharing it.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private string _Des;

        public int Id
        {
            get { return _Id; }
        }

        public string Des
        {
            get { return _Des; }
        }

        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps the GuideTalkConfig rows in the order AddData appended them.
    /// </summary>
    public class 引导_GuideTalkConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<GuideTalkConfig> elements = new List<GuideTalkConfig>();

        public override void AddData(EERowData data)
        {
            // A row of any other type becomes null through the as cast and is still appended.
            elements.Add(data as GuideTalkConfig);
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
            // Calls each row's empty hook in list order, and a null entry would throw here.
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
