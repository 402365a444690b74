/*
 * Drives an assistant's Spine SkeletonGraphic. InitShow builds Normal, Front and Back asset names
 * from the config's DataAsset and starts Idle. SwitchState maps each movement ActionType to one of
 * those assets and a looping animation, and ChangeAnim loads a new data asset only when the name
 * differs. actionType lets SwitchState skip repeated requests; ServiceHand and CleanRubbish swap
 * assets directly and reset it to Null, so the next SwitchState re-applies its animation.
 */
using Spine.Unity;
using UnityEngine;
using EasyExcelGenerated;

public class AssistAnim : MonoBehaviour
{
    /// <summary>
    /// Null at start, so the first SwitchState, from InitShow, never returns early.
    /// </summary>
    public ActionType actionType = ActionType.Null;
    bool isLeft = true;
    public SkeletonGraphic currSkeleton;

    public string runAnimName = "Run";
    public string idleAnimName = "Idle";
    public string eatingAnimName = "Eating";
    public string callWaiterAnimName = "greet";
    string normalAsset;
    string frontAsset;
    string backAsset;

     public AssistantConfig config;
     public Assistomer assistomer;

    public void InitShow(AssistantConfig c)
    {
        config = c;
        normalAsset = c.DataAsset + "Normal";
        frontAsset = c.DataAsset + "Front";
        backAsset = c.DataAsset + "Back";
        SwitchState(ActionType.Idle);
    }

    /// <summary>
    /// The side is applied before the same-action check, so a repeat call still flips the sprite;
    /// since _isLeft defaults to false, a call that omits it turns the skeleton right. Values other
    /// than the four handled change neither the animation nor actionType.
    /// </summary>
    public void SwitchState(ActionType _actionType, bool _isLeft = false)
    {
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
    }

    private void ChangeAnim(string assetName, string animName)
    {
        // Matching names skip reloading and reinitialising the skeleton; if the load fails, the
        // current animation keeps playing.
        if (currSkeleton.SkeletonDataAsset.name != assetName)
        {
            bool isLoaded = ChangeDataAsset(assetName);
            if (isLoaded)
            {
                currSkeleton.AnimationState.SetAnimation(0, animName, true);
            }
        }
        else
        {
            currSkeleton.AnimationState.SetAnimation(0, animName, true);
        }
    }

    public void WelcomeBow()
    {
        // actionType is left as is, so a later SwitchState to the same action returns early and
        // does not restart its loop.
        if (currSkeleton != null)
        {
            currSkeleton.AnimationState.SetAnimation(0, "Bow", false);
        }
    }

    public void ServiceHand()
    {
        if (currSkeleton != null)
        {
            // Loaded as given from Resources/Assist, without the config's DataAsset prefix.
            ChangeDataAsset("serviceBack");
            actionType = ActionType.Null;
            currSkeleton.AnimationState.SetAnimation(0, "Wave", true);
        }
    }

    public void CleanRubbish()
    {
        if (currSkeleton != null)
        {
            ChangeDataAsset(normalAsset);
            actionType = ActionType.Null;
            currSkeleton.AnimationState.SetAnimation(0, "Sweep", false);
        }
    }

    /// <summary>
    /// Loads Resources/Assist/{assetName}; on success it rebuilds the skeleton with
    /// Initialize(true) and returns true, otherwise it leaves the skeleton untouched and returns
    /// false.
    /// </summary>
    private bool ChangeDataAsset(string assetName)
    {
        SkeletonDataAsset skeletonDataAsset = Resources.Load<SkeletonDataAsset>("Assist/" + assetName);
        if (skeletonDataAsset != null)
        {
            currSkeleton.skeletonDataAsset = skeletonDataAsset;
            currSkeleton.Initialize(true);
            currSkeleton.initialSkinName = "default";
            return true;
        }
        return false;
    }

    /// <summary>
    /// 改变左右
    /// </summary>
    /// <param name="isLeft"></param>
    public void ChangeLR(bool isLeft)
    {
        // A negative x mirrors the skeleton horizontally at the same quarter scale.
        currSkeleton.transform.localScale = isLeft ? new Vector3(0.25f, 0.25f, 0.25f) : new Vector3(-0.25f, 0.25f, 0.25f);
    }

    //归原
    public void ReturnNormal()
    {
        // Resets this component's own transform, not the currSkeleton transform that ChangeLR
        // scales.
        this.transform.localScale = Vector3.one;
    }
}
