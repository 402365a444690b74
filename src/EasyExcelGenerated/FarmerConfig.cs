/*
 * Holds one row of the farmer sheet: an integer key and one text, each kept in a private
 * serialized field behind a get-only property. OnAfterSerialized does nothing for this row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// One line the farmer may say.
    /// </summary>
    [Serializable]
    public class FarmerConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private string _Farmer;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public string Farmer
        {
            get
            {
                return _Farmer;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
}
