/*
 * Defines a row with a string Id key, an int Level, a string VegId, a float UpPro and three int
 * amounts. Its sheet collection stores rows in insertion order, reports their count and passes on
 * the after-serialization hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class UpVegConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private string _Id;
		[SerializeField] private int _Level;
		[SerializeField] private string _VegId;
		[SerializeField] private float _UpPro;
		[SerializeField] private int _UpCostVeg;
		[SerializeField] private int _UpCostMon;
		[SerializeField] private int _SellPrice;

		public string Id { get { return _Id; } }
		public int Level { get { return _Level; } }
		public string VegId { get { return _VegId; } }
		public float UpPro { get { return _UpPro; } }
		public int UpCostVeg { get { return _UpCostVeg; } }
		public int UpCostMon { get { return _UpCostMon; } }
		public int SellPrice { get { return _SellPrice; } }
		public UpVegConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 玩法配置表_UpVegConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<UpVegConfig> elements = new List<UpVegConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as UpVegConfig);
		}

		public override int GetDataCount()
		{
			return elements.Count;
		}

		public override EERowData GetData(int index)
		{
			// GetData returns the row as its base type EERowData, so callers must cast it back to
			// UpVegConfig to reach its properties.
			return elements[index];
		}

		/// <summary>
		/// The loop calls each row's empty hook, so it leaves the stored values unchanged.
		/// </summary>
		public override void OnAfterSerialized()
		{
			for (int i = 0; i < elements.Count; i++)
			{
				elements[i].OnAfterSerialized();
			}
		}
	}
}
