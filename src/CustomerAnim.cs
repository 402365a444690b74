/*
 * Drives a Spine SkeletonGraphic for one guest. InitShow builds four skeleton asset names from the
 * config's DataAsset and shows Idle. SwitchState maps each action to an asset and looping
 * animation, and skips repeats of the current action. ChangeAnim reloads the skeleton from
 * Resources only when the asset name differs, and ChangeLR mirrors the root separately from the
 * action.
 */
using Spine.Unity;
using UnityEngine;

public class CustomerAnim : MonoBehaviour
{
    public Transform root;
    public SkeletonGraphic currSkeleton;

    public ActionType actionType;
    private bool isLeft;
    
    public string runAnimName = "Run";
    public string idleAnimName = "Idle";
    public string eatingAnimName = "Eating";
    public string callWaiterAnimName = "greet";
    private string normalAsset;
    private string frontAsset;
    private string backAsset;
    private string eatAsset;
    public EasyExcelGenerated.CustomerConfig config;
    //根据配置切换动画
    public void InitShow(EasyExcelGenerated.CustomerConfig c)
    {
        config = c;
        normalAsset = c.DataAsset + "Normal";
        frontAsset = c.DataAsset + "Front";
        backAsset = c.DataAsset + "Back";
        eatAsset = c.DataAsset + "Eat";
        // actionType may still be Idle from a previous guest; clearing it makes SwitchState load
        // the new skeleton.
        actionType = ActionType.Null;
        SwitchState(ActionType.Idle);
    }

    //切换动画 并且改变动画内容
    public void SwitchState(ActionType _actionType, bool _isLeft = false)
    {
        // Facing is applied before the same-action check, so a guest can turn without changing its
        // action.
        if (isLeft != _isLeft)
        {
            ChangeLR(_isLeft);
            isLeft = _isLeft;
        }

        if (actionType == _actionType)
        {
            return;
        }

        if (_actionType == ActionType.Idle)
        {
            ChangeAnim(normalAsset, idleAnimName);
            actionType = ActionType.Idle;
        }
        else if (_actionType == ActionType.Run_Front)
        {
            ChangeAnim(frontAsset, runAnimName);
            actionType = ActionType.Run_Front;
        }
        else if (_actionType == ActionType.Run_Back)
        {
            ChangeAnim(backAsset, runAnimName);
            actionType = ActionType.Run_Back;
        }
        else if (_actionType == ActionType.RunRL)
        {
            ChangeAnim(normalAsset, runAnimName);
            actionType = ActionType.RunRL;
        }
        else if (_actionType == ActionType.Eating)
        {
            ChangeAnim(eatAsset, eatingAnimName);
            actionType = ActionType.Eating;
        }
        else if (_actionType == ActionType.EatIdle)
        {
            ChangeAnim(eatAsset, idleAnimName);
            actionType = ActionType.EatIdle;
        }
        else if (_actionType == ActionType.CallWaiter)
        {
            ChangeAnim(eatAsset, callWaiterAnimName);
            actionType = ActionType.CallWaiter;
        }
    }

    //切换动画
    private void ChangeAnim(string assetName, string animName)
    {
        // If the new asset fails to load, no animation is set and the previous skeleton keeps
        // playing.
        if ((currSkeleton.SkeletonDataAsset).name != assetName)
        {
            if (ChangeDataAsset(assetName) == true)
            {
                currSkeleton.AnimationState.SetAnimation(0, animName, true);
            }
        }
        else
        {
            currSkeleton.AnimationState.SetAnimation(0, animName, true);
        }
    }
    private bool ChangeDataAsset(string assetName)
    {
        // Loads from Resources under "Peo/"; a missing asset makes Resources.Load return null.
        SkeletonDataAsset skeletonDataAsset = Resources.Load<SkeletonDataAsset>("Peo/" + assetName);
        if (skeletonDataAsset != null)
        {
            currSkeleton.skeletonDataAsset = (skeletonDataAsset);
            currSkeleton.Initialize(true);
            currSkeleton.initialSkinName = "default";
            return true;
        }
        return false;
    }

    //设置左右面相
    public void ChangeLR(bool isLeft)
    {
        //right 往左的时候使用
        root.localScale = !isLeft ? new Vector3(-1, 1, 1) : new Vector3(1, 1, 1);
    }

    public void ReturnNormal()
    {
        // Resets this object's own scale; the root flip set by ChangeLR is untouched.
        transform.localScale = Vector3.one;
    }
}
