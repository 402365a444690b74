using System;
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
namespace EasyExcelGenerated
{
	/// <summary>
	/// One order-reward tier: the highest EcpmMin below the ecpm gives CashReward. Its sheet
	/// collection is in OrderConfig.cs.
	/// </summary>
	[Serializable]
	public class OrderEcpmConfig : EERowData
	{

		[EEKeyField]
		[SerializeField] private int _Id;
		[SerializeField] private int _EcpmMin;
		[SerializeField] private float _CashReward;

		public int Id { get { return _Id; } }
		public int EcpmMin { get { return _EcpmMin; } }
		public float CashReward { get { return _CashReward; } }
		public OrderEcpmConfig()
		{

		}

		public override void OnAfterSerialized()
		{
		}
	}
}
