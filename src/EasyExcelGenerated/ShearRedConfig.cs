// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One row with an int key, a text VegId, two int columns and a float Pro.
    /// </summary>
    [System.Serializable]
    public class ShearRedConfig : EERowData
    {
        /// <summary>
        /// _Id is marked with EEKeyField, and nothing in this class enforces uniqueness.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        /// <summary>
        /// _VegId is kept as text rather than an int, so any conversion is left to the code that
        /// reads it.
        /// </summary>
        [SerializeField] private string _VegId;
        [SerializeField] private int _Rew;
        [SerializeField] private int _PlantNum;
        [SerializeField] private float _Pro;

        public int Id
        {
            get { return _Id; }
        }

        public string VegId
        {
            get { return _VegId; }
        }

        public int Rew
        {
            get { return _Rew; }
        }

        public int PlantNum
        {
            get { return _PlantNum; }
        }

        public float Pro
        {
            get { return _Pro; }
        }

        /// <summary>
        /// Empty because no column is derived after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// A list of ShearRedConfig rows in the order AddData received them.
    /// </summary>
    public class 分红系统_ShearRedConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<ShearRedConfig> elements = new List<ShearRedConfig>();

        public override void AddData(EERowData data)
        {
            // A row that is not a ShearRedConfig is appended as null by the as cast.
            elements.Add(data as ShearRedConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // Indexes outside 0 to GetDataCount() minus 1 throw from the List indexer.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
