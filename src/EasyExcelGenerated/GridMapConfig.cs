/*
 * Defines the GridMapConfig row: integer codes, one text field and two int arrays, read through
 * getters over private serialized fields. A sheet class keeps these rows in a list Unity
 * serializes. Rows enter through AddData, are read back by index in insertion order, and each
 * receives OnAfterSerialized when the sheet does.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class GridMapConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _Id;
        [SerializeField]
        private int _PathType;
        [SerializeField]
        private int _GridType;
        [SerializeField]
        private int _SmallType;
        /// <summary>
        /// This field and its getter keep a lowercase name, unlike the rest of the row. Unity
        /// matches stored data to the field name _describe, so renaming it would drop the
        /// serialized values.
        /// </summary>
        [SerializeField]
        private string _describe;
        [SerializeField]
        private int[] _TargetIndex;
        [SerializeField]
        private int[] _WallIndex;
        [SerializeField]
        private int _EquipType;
        [SerializeField]
        private int _ScenceType;
        [SerializeField]
        private int _Dir;
        public int Id
        {
            get
            {
                return _Id;
            }
        }
        public int PathType
        {
            get
            {
                return _PathType;
            }
        }
        public int GridType
        {
            get
            {
                return _GridType;
            }
        }
        public int SmallType
        {
            get
            {
                return _SmallType;
            }
        }
        public string describe
        {
            get
            {
                return _describe;
            }
        }
        /// <summary>
        /// TargetIndex and WallIndex return the stored arrays themselves, so writing into them
        /// changes the shared row.
        /// </summary>
        public int[] TargetIndex
        {
            get
            {
                return _TargetIndex;
            }
        }
        public int[] WallIndex
        {
            get
            {
                return _WallIndex;
            }
        }
        public int EquipType
        {
            get
            {
                return _EquipType;
            }
        }
        public int ScenceType
        {
            get
            {
                return _ScenceType;
            }
        }
        public int Dir
        {
            get
            {
                return _Dir;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class GridMapConfig_GridMapConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<GridMapConfig> elements = new List<GridMapConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // An argument that is not a GridMapConfig turns into null through as and is still
            // appended.
            elements.Add(data as GridMapConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // Throws ArgumentOutOfRangeException for any index outside 0 to GetDataCount() - 1.
            return elements[index];
        }
        public override void OnAfterSerialized()
        {
            for(int i = 0;i < elements.Count;i++)
            {
                elements[i].OnAfterSerialized();
            }
        }
    }
}
