/*
 * Defines a row with an int Id key, an int Type, a float Num, an int isBig and a string array Key.
 * Its sheet collection stores rows in a serialized list and returns them by zero-based index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class RunLightConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private int _Type;
		[SerializeField] private float _Num;
		/// <summary>
		/// isBig is an int here, not a bool, and the row puts no range on it.
		/// </summary>
		[SerializeField] private int _isBig;
		[SerializeField] private string[] _Key;

		public int Id { get { return _Id; } }
		public int Type { get { return _Type; } }
		public float Num { get { return _Num; } }
		public int isBig { get { return _isBig; } }
		public string[] Key { get { return _Key; } }
		public RunLightConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 订单玩法_RunLightConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<RunLightConfig> elements = new List<RunLightConfig>();
		public override void AddData(EERowData data)
		{
			// An argument that is not a RunLightConfig becomes a null entry, because the as cast
			// does not throw.
			elements.Add(data as RunLightConfig);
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
