/*
 * Defines a row with an int key id, two ints minAd and maxAd, and a float xishu. Its sheet
 * collection appends rows to a serialized list, reports the count, returns rows by index and runs
 * each row's after-serialization hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class DownConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _id;
		[SerializeField] private int _minAd;
		[SerializeField] private int _maxAd;
		[SerializeField] private float _xishu;

		public int id { get { return _id; } }
		public int minAd { get { return _minAd; } }
		public int maxAd { get { return _maxAd; } }
		public float xishu { get { return _xishu; } }
		public DownConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 玩法配置表_DownConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<DownConfig> elements = new List<DownConfig>();
		public override void AddData(EERowData data)
		{
			// The as cast stores null instead of throwing when data is not a DownConfig.
			elements.Add(data as DownConfig);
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
