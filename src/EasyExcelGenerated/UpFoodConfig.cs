/*
 * Defines a row with a string Id key, an int Level, a string FoodId and three int amounts. Its
 * sheet collection keeps rows in a serialized list and returns them by zero-based index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class UpFoodConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private string _Id;
		[SerializeField] private int _Level;
		/// <summary>
		/// FoodId is a plain string, and the row does not check it against any other table.
		/// </summary>
		[SerializeField] private string _FoodId;
		[SerializeField] private int _Price;
		[SerializeField] private int _UpCostVeg;
		[SerializeField] private int _UpCostMon;

		public string Id { get { return _Id; } }
		public int Level { get { return _Level; } }
		public string FoodId { get { return _FoodId; } }
		public int Price { get { return _Price; } }
		public int UpCostVeg { get { return _UpCostVeg; } }
		public int UpCostMon { get { return _UpCostMon; } }
		public UpFoodConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 玩法配置表_UpFoodConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<UpFoodConfig> elements = new List<UpFoodConfig>();
		public override void AddData(EERowData data)
		{
			// Rows are appended in call order, and their order and Level values are neither sorted
			// nor checked.
			elements.Add(data as UpFoodConfig);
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
