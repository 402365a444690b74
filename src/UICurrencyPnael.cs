/*
 * Holds references to a gold label, several buttons and a task object, with no logic of its own.
 */
using Common;
using DG.Tweening;
using easy;
using UnityEngine;
using UnityEngine.UI;

public class UICurrencyPnael : UIBase
{
    public Text gold;
    public Button singInBtn;
    public Button customerMap;
    public Button task_Day;
    public Button smallGameBtn;
    public GameObject taskObj;

    public Button VegetableManager;
}
