/*
 * Defines an order row with an int Id key and the arrays VegId, VegNum and Power. It also defines
 * two sheet collections of the same shape, one for OrderConfig rows and one for OrderEcpmConfig
 * rows; each appends to its own serialized list and passes on the after-serialization hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	[Serializable]
	public class OrderConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		/// <summary>
		/// The string and int arrays sit side by side, but the row does not check that their
		/// lengths agree.
		/// </summary>
		[SerializeField] private string[] _VegId;
		[SerializeField] private int[] _VegNum;
		[SerializeField] private int[] _Power;

		public int Id { get { return _Id; } }
		public string[] VegId { get { return _VegId; } }
		public int[] VegNum { get { return _VegNum; } }
		public int[] Power { get { return _Power; } }
		public OrderConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}


	public class 订单玩法_OrderConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<OrderConfig> elements = new List<OrderConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as OrderConfig);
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

	/// <summary>
	/// Follows the same pattern as the sheet above, but its list, casts and hook calls are for
	/// OrderEcpmConfig rows.
	/// </summary>
	public class 订单玩法_OrderEcpmConfig_Sheet : EERowDataCollection
	{
		[SerializeField] private List<OrderEcpmConfig> elements = new List<OrderEcpmConfig>();
		public override void AddData(EERowData data)
		{
			elements.Add(data as OrderEcpmConfig);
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
