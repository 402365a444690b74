// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One sign-in row. The day number appears both as an int (day) and as text (dayStr), and
    /// nothing keeps the two in step.
    /// </summary>
    [System.Serializable]
    public class SignInConfig : EERowData
    {
        /// <summary>
        /// _Id is the EEKeyField column, and duplicate ids are not rejected in this class.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        [SerializeField] private string _des;
        [SerializeField] private int _videoReward;
        [SerializeField] private int _rewType;
        [SerializeField] private string _dayStr;
        /// <summary>
        /// _key is an ordinary string column and is separate from the row key, which is _Id.
        /// </summary>
        [SerializeField] private string _key;
        [SerializeField] private int _day;
        /// <summary>
        /// _CirTimes is a plain int, and nothing here relates it to _day.
        /// </summary>
        [SerializeField] private int _CirTimes;

        public int Id
        {
            get { return _Id; }
        }

        public string des
        {
            get { return _des; }
        }

        public int videoReward
        {
            get { return _videoReward; }
        }

        public int rewType
        {
            get { return _rewType; }
        }

        public string dayStr
        {
            get { return _dayStr; }
        }

        public string key
        {
            get { return _key; }
        }

        public int day
        {
            get { return _day; }
        }

        public int CirTimes
        {
            get { return _CirTimes; }
        }

        /// <summary>
        /// Empty because neither day nor dayStr is derived from the other after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps SignInConfig rows in the order AddData appended them.
    /// </summary>
    public class 外围配置_SignInConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<SignInConfig> elements = new List<SignInConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast makes a row of another type go into the list as null.
            elements.Add(data as SignInConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // The index must lie in 0 to Count minus 1, or ArgumentOutOfRangeException is thrown.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            // Runs each row's hook in list order, and a null entry would throw here.
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
