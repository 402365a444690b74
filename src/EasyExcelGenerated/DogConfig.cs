/*
 * Holds one row type, keyed by an int Id with an int array Power, and a sheet collection. The
 * collection stores these rows in a serialized list and passes the after-serialization hook to
 * each row in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class DogConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private int[] _Power;

		public int Id { get { return _Id; } }
		/// <summary>
		/// Returns the stored array itself, not a copy, so a caller that changes its elements
		/// changes this row.
		/// </summary>
		public int[] Power { get { return _Power; } }
		public DogConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 狗子玩法_DogConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<DogConfig> elements = new List<DogConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as DogConfig);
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
