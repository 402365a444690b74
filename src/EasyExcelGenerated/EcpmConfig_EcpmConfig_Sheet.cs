/*
 * Keeps EcpmConfig rows in a list Unity serializes, returns them by count and index, and forwards
 * OnAfterSerialized to each row in insertion order.
 */
using UnityEngine;
using System.Collections.Generic;
namespace EasyExcelGenerated
{
    public class EcpmConfig_EcpmConfig_Sheet : EasyExcel.EERowDataCollection
    {
        [SerializeField]
        List<EcpmConfig> elements = new List<EcpmConfig>();
        public override void AddData(EasyExcel.EERowData data)
        {
            // A row of another type becomes a null entry here because of the as cast.
            elements.Add(data as EcpmConfig);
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
