/*
 * Shared fields for placed equipment: type, lock flag and config.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EquipBase : MonoBehaviour
{
    public EquipType equipType;
    public bool isLock;
    public EasyExcelGenerated.EquipConfig equipConfig;

}
