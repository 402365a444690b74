/*
 * Defines a row with a string Id key, text, numeric and int settings, and two arrays: MaturePro of
 * floats and ImgPro of strings. Its sheet collection appends these rows to a serialized list and
 * returns them by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class VegConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private string _Id;
		[SerializeField] private string _Name;
		[SerializeField] private float _MatureTime;
		[SerializeField] private string _MatureType;
		[SerializeField] private float _ReceiveGood;
		[SerializeField] private int _LockCondition;
		[SerializeField] private float _PlantCost;
		/// <summary>
		/// The row does not check that MaturePro and ImgPro have the same length, or that their
		/// values follow any order.
		/// </summary>
		[SerializeField] private float[] _MaturePro;
		[SerializeField] private string[] _ImgPro;
		[SerializeField] private string _LastImg;
		[SerializeField] private int _Order;
		[SerializeField] private string _VegIcon;
		[SerializeField] private string _VegIcon_img;
		[SerializeField] private int _IsNor;

		public string Id { get { return _Id; } }
		public string Name { get { return _Name; } }
		public float MatureTime { get { return _MatureTime; } }
		public string MatureType { get { return _MatureType; } }
		public float ReceiveGood { get { return _ReceiveGood; } }
		public int LockCondition { get { return _LockCondition; } }
		public float PlantCost { get { return _PlantCost; } }
		/// <summary>
		/// Returns the stored float array itself, so changing its elements changes the row for
		/// every holder.
		/// </summary>
		public float[] MaturePro { get { return _MaturePro; } }
		public string[] ImgPro { get { return _ImgPro; } }
		public string LastImg { get { return _LastImg; } }
		public int Order { get { return _Order; } }
		public string VegIcon { get { return _VegIcon; } }
		public string VegIcon_img { get { return _VegIcon_img; } }
		public int IsNor { get { return _IsNor; } }
		/// <summary>
		/// Fields keep their C# defaults (0, 0f, null) unless serialization fills them.
		/// </summary>
		public VegConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 玩法配置表_VegConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<VegConfig> elements = new List<VegConfig>();
		public override void AddData(EERowData data)
		{
			// The as cast turns any argument that is not a VegConfig into a null list entry
			// instead of throwing.
			elements.Add(data as VegConfig);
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
