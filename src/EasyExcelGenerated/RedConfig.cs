/*
 * Defines three row types, each with a matching sheet class. GoldRedConfig and StarRedConfig each
 * hold an int ID and one float. RedConfig holds an int ID, an int Section and fourteen arrays, two
 * int and twelve float. Each sheet keeps its rows in a list Unity serializes, adds them through
 * AddData, returns them by count and index, and forwards OnAfterSerialized to each. Field values
 * come only from deserialization, since no member here assigns them.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    [Serializable]
    public class GoldRedConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _ID;
        /// <summary>
        /// Stored as float, so fractional amounts keep their fraction.
        /// </summary>
        [SerializeField]
        private float _GoldNum;
        public int ID
        {
            get
            {
                return _ID;
            }
        }
        public float GoldNum
        {
            get
            {
                return _GoldNum;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    /// <summary>
    /// Sheet for GoldRedConfig rows; its list starts empty and grows only through AddData.
    /// </summary>
    public class RedConfig_GoldRedConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<GoldRedConfig> elements = new List<GoldRedConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // Input that is not a GoldRedConfig becomes a null entry through as.
            elements.Add(data as GoldRedConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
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
    [Serializable]
    public class RedConfig : EasyExcel.EERowData
    {
        /// <summary>
        /// Keyed by ID; Section is a separate int, and nothing here requires it to be unique.
        /// </summary>
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _ID;
        [SerializeField]
        private int _Section;
        /// <summary>
        /// PlotType and EatType are int arrays, while every other array on this row is float.
        /// Nothing in the class checks that a type array and the float array beside it have equal
        /// length.
        /// </summary>
        [SerializeField]
        private int[] _PlotType;
        [SerializeField]
        private float[] _PlotPro;
        [SerializeField]
        private int[] _EatType;
        [SerializeField]
        private float[] _EatPro;
        [SerializeField]
        private float[] _GetVeg;
        [SerializeField]
        private float[] _FoodCus;
        [SerializeField]
        private float[] _UnLockVeg;
        [SerializeField]
        private float[] _UpVeg;
        [SerializeField]
        private float[] _UpFood;
        [SerializeField]
        private float[] _Star;
        [SerializeField]
        private float[] _Gold;
        [SerializeField]
        private float[] _Dog;
        [SerializeField]
        private float[] _Order;
        [SerializeField]
        private float[] _Stand;
        public int ID
        {
            get
            {
                return _ID;
            }
        }
        public int Section
        {
            get
            {
                return _Section;
            }
        }
        public int[] PlotType
        {
            get
            {
                return _PlotType;
            }
        }
        /// <summary>
        /// Like every array getter on this row, returns the stored instance, so an edit through it
        /// is seen by every later reader of the row.
        /// </summary>
        public float[] PlotPro
        {
            get
            {
                return _PlotPro;
            }
        }
        public int[] EatType
        {
            get
            {
                return _EatType;
            }
        }
        public float[] EatPro
        {
            get
            {
                return _EatPro;
            }
        }
        public float[] GetVeg
        {
            get
            {
                return _GetVeg;
            }
        }
        public float[] FoodCus
        {
            get
            {
                return _FoodCus;
            }
        }
        public float[] UnLockVeg
        {
            get
            {
                return _UnLockVeg;
            }
        }
        public float[] UpVeg
        {
            get
            {
                return _UpVeg;
            }
        }
        public float[] UpFood
        {
            get
            {
                return _UpFood;
            }
        }
        public float[] Star
        {
            get
            {
                return _Star;
            }
        }
        public float[] Gold
        {
            get
            {
                return _Gold;
            }
        }
        public float[] Dog
        {
            get
            {
                return _Dog;
            }
        }
        public float[] Order
        {
            get
            {
                return _Order;
            }
        }
        public float[] Stand
        {
            get
            {
                return _Stand;
            }
        }
        /// <summary>
        /// Empty: none of the arrays is transformed or validated after serialization, so rows are
        /// used exactly as loaded.
        /// </summary>
        public override void OnAfterSerialized()
        {
        }
    }
    public class RedConfig_RedConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<RedConfig> elements = new List<RedConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // as yields null for any row that is not a RedConfig, and the null is stored;
            // OnAfterSerialized would then throw NullReferenceException at that index.
            elements.Add(data as RedConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // Rows come back in AddData order; an index outside 0 to GetDataCount() - 1 throws
            // ArgumentOutOfRangeException.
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
    [Serializable]
    public class StarRedConfig : EasyExcel.EERowData
    {
        [EasyExcel.EEKeyField]
        [SerializeField]
        private int _ID;
        /// <summary>
        /// Same shape as GoldRedConfig: an int key plus one float value.
        /// </summary>
        [SerializeField]
        private float _StarNum;
        public int ID
        {
            get
            {
                return _ID;
            }
        }
        public float StarNum
        {
            get
            {
                return _StarNum;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class RedConfig_StarRedConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<StarRedConfig> elements = new List<StarRedConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // A row of the wrong type is stored as null through the as cast.
            elements.Add(data as StarRedConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            return elements[index];
        }
        public override void OnAfterSerialized()
        {
            // Index loop over the rows; with an empty list it does nothing.
            for(int i = 0;i < elements.Count;i++)
            {
                elements[i].OnAfterSerialized();
            }
        }
    }
}
