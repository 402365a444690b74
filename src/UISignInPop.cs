/*
 * Show only calls the base Show; LastSignInDay starts at 2.
 */
using easy;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;

public class UISignInPop : UIBase
{
    public int LastSignInDay = 2;

    public override void Show()
    {
        base.Show();
    }
}
