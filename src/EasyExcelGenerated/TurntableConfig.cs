/*
 * Defines a row keyed by an int Id with an int Type, an int IsCountDown and a float CountDown. Its
 * sheet collection appends rows and passes the after-serialization hook to each in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class TurntableConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private int _Type;
		/// <summary>
		/// IsCountDown is an int and CountDown is a float, and the row neither links them nor sets
		/// limits on either value.
		/// </summary>
		[SerializeField] private int _IsCountDown;
		[SerializeField] private float _CountDown;

		public int Id { get { return _Id; } }
		public int Type { get { return _Type; } }
		public int IsCountDown { get { return _IsCountDown; } }
		public float CountDown { get { return _CountDown; } }
		public TurntableConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 配置_TurntableConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<TurntableConfig> elements = new List<TurntableConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as TurntableConfig);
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
