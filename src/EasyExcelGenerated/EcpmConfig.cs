/*
 * Holds one ecpm sheet row as a serializable object. The private fields carry SerializeField so
 * the serializer fills them, and each public property only returns its field. Code outside the row
 * can read the loaded values but cannot change them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// Ad tier per login-day group: rows sharing a day form one group, ascending by EcpmMin;
    /// the ratios scale red-packet and piggy-bank rewards.
    /// </summary>
    [Serializable]
    public class EcpmConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _day;
        [SerializeField]
        private int _EcpmMin;
        [SerializeField]
        private float _ratio_cgtx;
        [SerializeField]
        private float _ratio_cqg;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public int day
        {
            get
            {
                return _day;
            }
        }
        public int EcpmMin
        {
            get
            {
                return _EcpmMin;
            }
        }
        public float ratio_cgtx
        {
            get
            {
                return _ratio_cgtx;
            }
        }
        public float ratio_cqg
        {
            get
            {
                return _ratio_cqg;
            }
        }
        /// <summary>
        /// The hook is empty, so nothing is derived or checked after serialization, and every
        /// property returns its field exactly as stored.
        /// </summary>
        public override void OnAfterSerialized()
        {
        }
    }
}
