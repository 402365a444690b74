/*
 * Defines a row keyed by an int Id with five float values: logIn, levels, task, video and max. Its
 * sheet collection keeps these rows in insertion order and returns them by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class ShareOutBonus : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private float _logIn;
		[SerializeField] private float _levels;
		[SerializeField] private float _task;
		[SerializeField] private float _video;
		/// <summary>
		/// max is only a stored float, and nothing in this class limits the other four values by
		/// it.
		/// </summary>
		[SerializeField] private float _max;

		public int Id { get { return _Id; } }
		public float logIn { get { return _logIn; } }
		public float levels { get { return _levels; } }
		public float task { get { return _task; } }
		public float video { get { return _video; } }
		public float max { get { return _max; } }
		public ShareOutBonus()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 配置_ShareOutBonus_Sheet : EERowDataCollection
	{
		[SerializeField] private List<ShareOutBonus> elements = new List<ShareOutBonus>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as ShareOutBonus);
		}

		public override int GetDataCount()
		{
			// The count equals the number of AddData calls, since this class only appends rows and
			// never removes them.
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
