/*
 * Defines a row keyed by an int day, with a float hbRew and three strings. Its sheet collection
 * stores these rows in a serialized list in the order AddData receives them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class LimitConfig : EERowData
	{

		/// <summary>
		/// The key is named day but is an ordinary int, and nothing here requires days to be
		/// consecutive or unique.
		/// </summary>
		[EEKeyField]
		[SerializeField] private int _day;
		[SerializeField] private float _hbRew;
		[SerializeField] private string _hbTip;
		[SerializeField] private string _baoTip;
		[SerializeField] private string _preTip;

		public int day { get { return _day; } }
		public float hbRew { get { return _hbRew; } }
		public string hbTip { get { return _hbTip; } }
		public string baoTip { get { return _baoTip; } }
		public string preTip { get { return _preTip; } }
		public LimitConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 配置表_LimitConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<LimitConfig> elements = new List<LimitConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as LimitConfig);
		}

		public override int GetDataCount()
		{
			return elements.Count;
		}

		public override EERowData GetData(int index)
		{
			return elements[index];
		}

		/// <summary>
		/// Passes the hook to rows in list order, from index 0 up to Count minus one.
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
