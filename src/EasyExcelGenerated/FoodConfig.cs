/*
 * Describes a food row keyed by a string Id, with a string array CostVeg next to a float array
 * CostVegNum. Its sheet collection appends rows in order and passes the after-serialization hook
 * to each one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class FoodConfig : EERowData
	{

		/// <summary>
		/// Unlike most row types in this namespace, the key field here is a string rather than an
		/// int.
		/// </summary>
		[EEKeyField]
		[SerializeField] private string _Id;
		[SerializeField] private string _Name;
		[SerializeField] private int _LockCondition;
		[SerializeField] private float _EatTime;
		[SerializeField] private string[] _CostVeg;
		[SerializeField] private float[] _CostVegNum;
		[SerializeField] private int _Order;
		[SerializeField] private string _FoodIcon;
		[SerializeField] private string _VegId;

		public string Id { get { return _Id; } }
		public string Name { get { return _Name; } }
		public int LockCondition { get { return _LockCondition; } }
		public float EatTime { get { return _EatTime; } }
		public string[] CostVeg { get { return _CostVeg; } }
		public float[] CostVegNum { get { return _CostVegNum; } }
		public int Order { get { return _Order; } }
		public string FoodIcon { get { return _FoodIcon; } }
		public string VegId { get { return _VegId; } }
		public FoodConfig()
		{

		}

		/// <summary>
		/// The row's hook is empty, so the sheet's loop over rows changes no row data.
		/// </summary>
		public override void OnAfterSerialized()
		{
		}
	}


	public class 玩法配置表_FoodConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<FoodConfig> elements = new List<FoodConfig>();
		public override void AddData(EERowData data)
		{
			// AddData does not check for a repeated Id, so two rows with the same key are both
			// appended.
			elements.Add(data as FoodConfig);
		}

		public override int GetDataCount()
		{
			return elements.Count;
		}

		public override EERowData GetData(int index)
		{
			return elements[index];
		}

		public override void OnAfterSerialized()
		{
			for (int i = 0; i < elements.Count; i++)
			{
				elements[i].OnAfterSerialized();
			}
		}
	}
}
