/*
 * Holds one shared instance with lists of parent objects and facility components.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InitEquip : MonoSingleton<InitEquip>
{
    public List<GameObject> parentObjs;
    public List<EquipBase> equips = new List<EquipBase>();
}
