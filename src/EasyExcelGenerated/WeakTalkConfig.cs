/*
 * Holds rows made of an int Id key and a string Des. Its sheet collection appends them to a
 * serialized list and returns them by zero-based index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class WeakTalkConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private string _Des;

		public int Id { get { return _Id; } }
		public string Des { get { return _Des; } }
		public WeakTalkConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 引导_WeakTalkConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<WeakTalkConfig> elements = new List<WeakTalkConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as WeakTalkConfig);
		}

		public override int GetDataCount()
		{
			return elements.Count;
		}

		public override EERowData GetData(int index)
		{
			// Throws ArgumentOutOfRangeException for an index below 0 or at least GetDataCount().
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
