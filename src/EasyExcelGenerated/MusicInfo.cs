/*
 * Holds one row of the sound sheet and the collection of those rows. The key, file name and volume
 * are read-only once loaded. The collection keeps rows in the order AddData receives them, returns
 * them by index, and forwards OnAfterSerialized to each row, where it does nothing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    /// <summary>
    /// One sound: key is the name the code plays, Filename the clip, Volume its volume.
    /// </summary>
    [Serializable]
    public class MusicInfo : EasyExcel.EERowData
    {
        /// <summary>
        /// The key of this sheet is a string, not an integer as in most of the other sheets.
        /// </summary>
        [EasyExcel.EEKeyField]
        [SerializeField]
        private string _key;
        [SerializeField]
        private string _Filename;
        [SerializeField]
        private float _Volume;
        public string key
        {
            get
            {
                return _key;
            }
        }
        public string Filename
        {
            get
            {
                return _Filename;
            }
        }
        public float Volume
        {
            get
            {
                return _Volume;
            }
        }
        public override void OnAfterSerialized()
        {
        }
    }
    public class MusicInfo_MusicInfo_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<MusicInfo> elements = new List<MusicInfo>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // A row of another type is cast to null by as and is still added.
            elements.Add(data as MusicInfo);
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
}
