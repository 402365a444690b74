// auto generated, do not modify it
using System.Collections.Generic;
using EasyExcel;
using UnityEngine;

namespace EasyExcelGenerated
{
    /// <summary>
    /// One mini-game row. Prob and Score are int array columns, so each row can list a different
    /// number of entries. Nothing checks that the two arrays have the same length.
    /// </summary>
    [System.Serializable]
    public class PlayDiglettConfig : EERowData
    {
        /// <summary>
        /// _Id is the EEKeyField column, and duplicate ids are not rejected in this class.
        /// </summary>
        [EEKeyField]
        [SerializeField] private int _Id;
        /// <summary>
        /// _Speed, _RefreshTime, _Reward and _ViewReward are floats. _GameTime, _MaxTimes and
        /// _StarDiglett are ints, so only the float columns hold fractions.
        /// </summary>
        [SerializeField] private float _Speed;
        [SerializeField] private int _GameTime;
        [SerializeField] private int[] _Prob;
        [SerializeField] private int[] _Score;
        [SerializeField] private float _RefreshTime;
        [SerializeField] private int _MaxTimes;
        [SerializeField] private float _Reward;
        [SerializeField] private float _ViewReward;
        [SerializeField] private int _StarDiglett;

        public int Id
        {
            get { return _Id; }
        }

        public float Speed
        {
            get { return _Speed; }
        }

        public int GameTime
        {
            get { return _GameTime; }
        }

        /// <summary>
        /// Returns the stored array, not a copy, so a caller that writes Prob[i] changes the value
        /// for every later reader.
        /// </summary>
        public int[] Prob
        {
            get { return _Prob; }
        }

        /// <summary>
        /// Like Prob, this returns the array held by the row itself.
        /// </summary>
        public int[] Score
        {
            get { return _Score; }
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

        public int StarDiglett
        {
            get { return _StarDiglett; }
        }

        /// <summary>
        /// Empty because no column here is derived from another after loading.
        /// </summary>
        public override void OnAfterSerialized()
        {

        }
    }

    /// <summary>
    /// Keeps PlayDiglettConfig rows in the order AddData appended them.
    /// </summary>
    public class 外围配置_PlayDiglettConfig_Sheet : EERowDataCollection
    {
        [SerializeField]
        private List<PlayDiglettConfig> elements = new List<PlayDiglettConfig>();

        public override void AddData(EERowData data)
        {
            // The as cast stores null for any row that is not a PlayDiglettConfig.
            elements.Add(data as PlayDiglettConfig);
        }

        public override int GetDataCount()
        {
            return elements.Count;
        }

        public override EERowData GetData(int index)
        {
            // The index must be in 0 to Count minus 1, or ArgumentOutOfRangeException is thrown.
            return elements[index];
        }

        public override void OnAfterSerialized()
        {
            // Passes the hook to each row in list order, and a null entry would throw here.
            foreach (var data in elements)
                data.OnAfterSerialized();
        }
    }

}
