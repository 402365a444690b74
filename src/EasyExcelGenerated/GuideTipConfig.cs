/*
 * Holds GuideTipConfig rows, each with an int Id key and a string Des, in a serialized list. The
 * sheet class fills the list through AddData and reads it back through GetDataCount and GetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class GuideTipConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private string _Des;

		public int Id { get { return _Id; } }
		public string Des { get { return _Des; } }
		public GuideTipConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 引导_GuideTipConfig_Sheet : EERowDataCollection
	{
		/// <summary>
		/// The list starts empty, so a new sheet reports a count of zero before any row is added.
		/// </summary>
		[SerializeField] private List<GuideTipConfig> elements = new List<GuideTipConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as GuideTipConfig);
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
