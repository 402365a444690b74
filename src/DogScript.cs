/*
 * Gift bubble in the scene: tapping it hides the bubble and its red dot, opens DogPage, and a
 * timer task set for 5 seconds shows them again; mThis holds the last started instance.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DogScript : MonoBehaviour
{
    public Button paoBt;

    public GameObject red;
    public GameObject pao;
    public static DogScript mThis;
    void Start()
    {
        mThis = this;
        paoBt.onClick.AddListener(() => {
            StartDeal();
        });
    }

    public void StartDeal()
    {
        paoBt.gameObject.SetActive(false);
        red.SetActive(false);
        pao.SetActive(false);
        UIManager.Instance.Show<DogPage>();
        TimerSystem.Instance.AddTimeTask(() => {
            paoBt.gameObject.SetActive(true);
            red.SetActive(true);
            pao.SetActive(true);
        }, 5, 1, false, PETimeUnity.Second);
    }
}
