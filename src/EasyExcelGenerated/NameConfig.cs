/*
 * Holds one row of the name sheet: an integer key and a name, each in a private serialized field
 * behind a get-only property. OnAfterSerialized does nothing for this row.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// One player name shown in the withdrawal message box.
    /// </summary>
    [Serializable]
    public class NameConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private string _Name;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public string Name
        {
            get
            {
                return _Name;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
}
