/*
 * Keeps FarmerConfig rows in a list Unity serializes, returns them by count and index, and
 * forwards OnAfterSerialized to each row in insertion order.
 */
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    public class FarmerConfig_FarmerConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<FarmerConfig> elements = new List<FarmerConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            elements.Add(data as FarmerConfig);
        }
        public override int GetDataCount()
        {
            return elements.Count;
        }
        public override EasyExcel.EERowData GetData(int index)
        {
            // Valid indexes run from 0 to GetDataCount() - 1; anything else throws from the list
            // indexer.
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
