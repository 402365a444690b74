/*
 * Defines a row keyed by an int ID with an int Type, a float Num and an int RedType. Its sheet
 * collection stores these rows in order and gives access to the count and to rows by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class TurnConfig : EERowData
	{

		/// <summary>
		/// The key field and its property are spelled ID here, unlike the Id used by most other
		/// rows.
		/// </summary>
		[EEKeyField]
		[SerializeField] private int _ID;
		[SerializeField] private int _Type;
		[SerializeField] private float _Num;
		[SerializeField] private int _RedType;

		public int ID { get { return _ID; } }
		public int Type { get { return _Type; } }
		public float Num { get { return _Num; } }
		public int RedType { get { return _RedType; } }
		public TurnConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 配置表_TurnConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<TurnConfig> elements = new List<TurnConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as TurnConfig);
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
