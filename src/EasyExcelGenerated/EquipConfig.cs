/*
 * Describes an equipment row with an int Id key, text fields, int settings and four arrays. Its
 * sheet collection keeps rows in insertion order in a serialized list and returns them by
 * zero-based index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class EquipConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private string _Name;
		[SerializeField] private string _TypeName;
		[SerializeField] private int _EquipType;
		[SerializeField] private int _CostNum;
		/// <summary>
		/// The row does not link UpKey to UpPar or LockCond to LockCondNum, and it does not check
		/// that their lengths match.
		/// </summary>
		[SerializeField] private int[] _UpKey;
		[SerializeField] private float[] _UpPar;
		[SerializeField] private int[] _LockCond;
		[SerializeField] private int[] _LockCondNum;
		[SerializeField] private string _Des;
		[SerializeField] private string _DetailIcon;
		[SerializeField] private int _PageBelong;
		[SerializeField] private string _EquipIcon_img;
		[SerializeField] private int _IsVedio;

		public int Id { get { return _Id; } }
		public string Name { get { return _Name; } }
		public string TypeName { get { return _TypeName; } }
		public int EquipType { get { return _EquipType; } }
		public int CostNum { get { return _CostNum; } }
		/// <summary>
		/// The array properties return the stored arrays, not copies, so changes made by callers
		/// stay in the row.
		/// </summary>
		public int[] UpKey { get { return _UpKey; } }
		public float[] UpPar { get { return _UpPar; } }
		public int[] LockCond { get { return _LockCond; } }
		public int[] LockCondNum { get { return _LockCondNum; } }
		public string Des { get { return _Des; } }
		public string DetailIcon { get { return _DetailIcon; } }
		public int PageBelong { get { return _PageBelong; } }
		public string EquipIcon_img { get { return _EquipIcon_img; } }
		public int IsVedio { get { return _IsVedio; } }
		/// <summary>
		/// The parameterless constructor sets nothing, so fields keep their defaults (0, 0f, null)
		/// until deserialization fills them.
		/// </summary>
		public EquipConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 玩法配置表_EquipConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<EquipConfig> elements = new List<EquipConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as EquipConfig);
		}

		public override int GetDataCount()
		{
			return elements.Count;
		}

		public override EERowData GetData(int index)
		{
			// Valid indexes run from 0 to GetDataCount() minus one, and the List indexer throws
			// ArgumentOutOfRangeException outside that range.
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
