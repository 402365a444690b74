/*
 * Picks one of three mole variants and raises it when the hole is free, and plays the hammer
 * animation. CanRefresh is cleared here after a raise and set back by the mole once it sinks, so
 * at most one mole is out per hole.
 */
using UnityEngine;

public class DiglettHole : MonoBehaviour
{
    #region 组件

    public Diglett diglett;
    public Diglett bomb;
    public Diglett superDiglett;

    public Animator hammerAnim;

    [SerializeField] private Diglett current;

    #endregion

    #region 变量

    private bool canRefresh = true;

    public bool CanRefresh
    {
        get { return canRefresh; }
        set { canRefresh = value; }
    }

    #endregion

    #region 外部方法

    public bool DiglettUp()
    {
        if (canRefresh)
        {
            // The value 0–99 is checked against cumulative thresholds: with Prob [10, 30], 0–9
            // gives the bomb, 10–29 the super mole and 30–99 the plain one.
            int prob = Random.Range(0, 100);
            if (prob < PlayDiglettCtro.Instance.Config.Prob[0])
            {
                current = bomb;
            }
            else if (prob < PlayDiglettCtro.Instance.Config.Prob[1])
            {
                current = superDiglett;
            }
            else
            {
                current = diglett;
            }

            current.DiglettUp();
            canRefresh = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    public void PlayHammer()
    {
        hammerAnim.gameObject.SetActive(true);
        hammerAnim.Play("Hammer");
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => { hammerAnim.gameObject.SetActive(false); }, 0.4f);
    }

    public void OverHammer()
    {
        hammerAnim.gameObject.SetActive(false);
    }

    #endregion
}
