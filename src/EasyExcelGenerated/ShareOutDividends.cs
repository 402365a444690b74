/*
 * Defines a row with an int id key, the ints QuotaId and levels, and the floats progressAlue,
 * min_a and max_a. Its sheet collection appends rows to a serialized list and passes the
 * after-serialization hook to each.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class ShareOutDividends : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _id;
		[SerializeField] private int _QuotaId;
		[SerializeField] private int _levels;
		[SerializeField] private float _progressAlue;
		/// <summary>
		/// The row does not require min_a to be at most max_a, and both are returned as stored.
		/// </summary>
		[SerializeField] private float _min_a;
		[SerializeField] private float _max_a;

		public int id { get { return _id; } }
		public int QuotaId { get { return _QuotaId; } }
		public int levels { get { return _levels; } }
		public float progressAlue { get { return _progressAlue; } }
		public float min_a { get { return _min_a; } }
		public float max_a { get { return _max_a; } }
		public ShareOutDividends()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 配置表_ShareOutDividends_Sheet : EERowDataCollection
	{
		/// <summary>
		/// Unity serializes this private list because of SerializeField, so its rows are saved with
		/// the sheet.
		/// </summary>
		[SerializeField] private List<ShareOutDividends> elements = new List<ShareOutDividends>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as ShareOutDividends);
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
