/*
 * Moves a helper character along a looping waypoint route, pauses it to work at some stops, adds
 * gold on a timer and shows a speech bubble when it is tapped. Show builds the waypoint lookup on
 * its first call, places the character at the start and starts the 60-second AddGlod cycle. Update
 * then moves the character each frame and, at each waypoint, calls GetNextItem and then StartWork
 * or ChangeAnim. PlayAnim swaps Spine assets and animations, and gold builds up in saved play data
 * until the gold button is tapped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using EasyExcelGenerated;
using Spine.Unity;

public class XiaoPiCtro : MonoSingleton<XiaoPiCtro>
{
    public Button glodBtn;
    public SkeletonGraphic skeleton;
    public List<Transform> pointList;

    /// <summary>
    /// Waypoints keyed by the integer parsed from each object's name; negative keys are
    /// pass-through points and keys of zero or more are stops where the character works.
    /// </summary>
    Dictionary<int, Transform> pointDic;

    Transform fromTran;
    Transform toTran;

    float progress;

    int targetIndex;

    /// <summary>
    /// Routes list waypoint keys in visiting order; after the last entry the walk wraps to index 0,
    /// the start point -1.
    /// </summary>
    int[] limitedRoute = new int[] { -1, 0, 1, 2, -2, -4, 5, 4, 3, -3, -5, 6, 7, 8, -6 ,-4, 5, 4, 3, -3};
    int[] unlimitedRoute = new int[] { -1, 0, 1, 2, -2, -4, 5, 4, 3, -3, -5, 6, 7, 8, -6, -4, 5, 4, 3, -3};
    int[] currArray;
    public float d1;
    /// <summary>
    /// Id of the timer that closes the speech bubble, or -1 when none is pending.
    /// </summary>
    int showId = -1;

    public ParticleSystem showPar;
    public Button peoBt;
    public Text talkTF;
    public Animator ani;
    bool talkOpen;
    public Transform box;
    /// <summary>
    /// While true, Update neither moves nor checks arrival, which freezes the character during the
    /// work pause.
    /// </summary>
    bool isWorking;

    private void Start()
    {
        glodBtn.onClick.AddListener(GetGlod);
        EventSystem.Register(EventDefineEnum.ChangeLimitStatue, ChangeLimit);
        // Tapping only talks when no gold is waiting; a new tap cancels the pending close, so the
        // bubble stays up 2 seconds from the latest tap.
        peoBt.onClick.AddListener(() => {
            if (!glodBtn.gameObject.activeSelf)
            {
                if (showId > 0)
                {
                    TimerSystem.Instance.DeleteTimeTask(showId);
                }
                // With the bubble already open, the reset trigger restarts its animation and the
                // text is swapped 0.3 seconds later.
                if (talkOpen)
                {
                    ani.SetTrigger("reset");
                    TimerSystem.Instance.AddTimeTask(() => {
                        GetTalk();
                    }, 0.3f);
                }
                else
                {
                    GetTalk();
                }
                ani.SetBool("isOpen", true);
                talkOpen = true;
                showId = TimerSystem.Instance.AddTimeTask(() => {
                    ani.SetBool("isOpen", false);
                    talkOpen = false;
                    showId = -1;
                }, 2);
            }
        });
    }

    public void GetTalk()
    {
        List<FarmerConfig> list = CSingleton<StaticData>.Instance.GetInfoList<FarmerConfig>();
        // Random.Range with ints excludes the upper bound, so any entry can be picked; an empty
        // list gives index 0 and throws.
        talkTF.text = list[UnityEngine.Random.Range(0, list.Count)].Farmer;
    }

    public void InitPage()
    {
        if (MainPlayManager.playData.assistDic[(int)AssistType.XiaoPi].isLock)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    public void Show(bool sPar = true)
    {
        if (pointDic == null)
        {
            pointDic = new Dictionary<int, Transform>();
            for (int i = 0; i < pointList.Count; i++)
            {
                // Names must parse to unique integers, since Dictionary.Add throws on a duplicate
                // key, and points -1 and 0 must exist for the lookups below.
                pointDic.Add(pointList[i].gameObject.name.TryParseInt(), pointList[i]);
            }
            d1 = Vector3.Distance(pointDic[-1].position, pointDic[0].position);
        }

        
        // Starting at -1 and heading to 0 matches currArray[0] and currArray[1], so the next
        // GetNextItem moves on to currArray[2].
        targetIndex = 1;
        fromTran = pointDic[-1];
        transform.position = fromTran.position;
        toTran = pointDic[0];

        SwitchDir(toTran.position.x < fromTran.position.x);
        // Plot indexes up to 9 select the limited route; ChangeLimit refreshes this flag when its
        // event fires.
        limit = MainPlayManager.playData.lockPlotIndex <= 9;
        if (limit)
        {
            currArray = limitedRoute;
        }
        else
        {
            currArray = unlimitedRoute;
        }
        // The first payout happens 60 seconds after Show, then again every 60 seconds; cancelling
        // first keeps a repeated Show from running two payouts at once.
        CancelInvoke("AddGlod");
        InvokeRepeating("AddGlod", 60, 60);
        if (sPar)
        {
            gameObject.SetActive(true);
            // Flattening only the y scale hides the character while the particles play until it is
            // restored after 0.5 seconds; x is kept because facing is set on box.
            transform.localScale = new Vector3(transform.localScale.x, 0, 1);
            showPar.Play();
            TimerSystem.Instance.AddTimeTask(() => {
                transform.localScale = new Vector3(transform.localScale.x, 1, 1);
            }, 0.5f);
            
        }
        else
        {
            gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        // Cancelling the repeat stops payouts while hidden; Update stops too because the object is
        // inactive.
        CancelInvoke("AddGlod");
    }

    public void AddGlod()
    {
        // The payout is looked up by a key of the form id_level, so each helper level has its own
        // amount, and it is added to a saved running total.
        AssistData assistData = MainPlayManager.playData.assistDic[(int)AssistType.XiaoPi];
        string id = assistData.id.ToString() + "_" + assistData.level.ToString();
        UpAssisConfig config = CSingleton<StaticData>.Instance.GetInfo<UpAssisConfig>(id);

        MainPlayManager.playData.xiaoPiAllGlod = MainPlayManager.playData.xiaoPiAllGlod + config.FunNum;
        MainPlayManager.SavePlayData();
        glodBtn.gameObject.SetActive(true);
    }

    void GetGlod()
    {
        glodBtn.gameObject.SetActive(false);
        // The reward is built from the total before it is zeroed, and the zero is saved so a
        // reload does not pay it again.
        FlowScript.mThis.GloadGold(glodBtn.transform, new RewData(RewType.Gold, MainPlayManager.playData.xiaoPiAllGlod), 3);
        MainPlayManager.playData.xiaoPiAllGlod = 0;
        MainPlayManager.SavePlayData();
    }

    void Update()
    {
        if (isWorking)
        {
            return;
        }

        // Arrival counts within 0.05 units; the new leg starts from the current position without
        // snapping.
        if (Vector3.Distance(transform.position, toTran.position) < 0.05f)
        {
            progress--;

            fromTran = toTran;

            GetNextItem();
            if (fromTran.name.TryParseInt() >= 0)
            {
                StartWork();
            }
            else
            {
                ChangeAnim();
            }
        }
        else
        {
            // An angle over 90 degrees means the last step passed the target, so the position
            // snaps onto it. For example, moving with dir (1,0,0) and ending 0.02 past the target
            // gives 180 degrees.
            if (Mathf.Abs(Vector3.Angle((toTran.position - transform.position).normalized, dir)) > 90)
            {
                progress--;
                transform.position = toTran.position;

                fromTran = toTran;

                GetNextItem();
                if (fromTran.name.TryParseInt() >= 0)
                {
                    StartWork();
                }
                else
                {
                    ChangeAnim();
                }
            }
        }

        // This step also runs on the frame a new leg starts, so the character already moves along
        // the new dir.
        transform.position += dir * Time.deltaTime * speed;

    }

    void GetNextItem()
    {
        // On passing the end, the index resets to 0 and the route is chosen again before the
        // lookup.
        targetIndex++;
        if (targetIndex >= currArray.Length)
        {
            targetIndex = 0;

            if (limit)
            {
                currArray = limitedRoute;
            }else
            {
                currArray = limitedRoute;
            }
        }
        toTran = pointDic[currArray[targetIndex]];

        // Normalizing makes speed units per second whatever the leg length.
        dir = (toTran.position - fromTran.position).normalized;
    }

    void ChangeAnim()
    {
        Vector3 dir;
        dir = toTran.position - fromTran.position;
        // The larger axis decides the pose: a leg of (3, -1) plays the side walk, (1, -4) the
        // front run and (1, 4) the back run.
        if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
        {
            PlayAnim(XiaoPiAnim.LRWalk);
        }
        else
        {
            if (dir.y > 0)
            {
                PlayAnim(XiaoPiAnim.Back); 
            }
            else
            {
                PlayAnim(XiaoPiAnim.Front);
            }
        }
    }

    void StartWork()
    {
        if (isWorking)
        {
            return;
        }
        PlayAnim(XiaoPiAnim.Work);
        // After 1.3 seconds EndWork clears isWorking and picks the pose for the leg GetNextItem
        // already set.
        TimerSystem.Instance.AddTimeTask(() => {
            EndWork();
        }, 1.3f);
        isWorking = true;
    }

    void EndWork()
    {
        isWorking = false;
        ChangeAnim();
    }

    void SwitchDir(bool isLeft)
    {
        // The unmirrored scale is used for leftward movement; rightward flips box on x.
        box.localScale = isLeft ? Vector3.one : new Vector3(-1, 1, 1);
    }

    void ChangeLimit(System.Object o = null)
    {
        // Only the flag changes here; the route in use is chosen again at the next wrap in
        // GetNextItem.
        limit = MainPlayManager.playData.lockPlotIndex <= 9;
    }

    string frontAsset = "men1Front";
    string backAsset = "men1Back";
    string lrWalkAsset = "men1Normal";
    string workAsset = "men1Eat";

    enum XiaoPiAnim
    {
        None,
        Front,
        Back,
        LRWalk,
        Work,
    }

    /// <summary>
    /// Last pose played, starting at None so the first PlayAnim call always applies.
    /// </summary>
    XiaoPiAnim currType;

    public bool limit = true;

    void PlayAnim(XiaoPiAnim type)
    {
        // A repeated pose is skipped, except the side walk, which runs again so SwitchDir can face
        // the new leg's direction.
        if (currType == type)
        {
            if (type != XiaoPiAnim.LRWalk)
            {
                return;
            }
        }
        if (type == XiaoPiAnim.Front)
        {
            // Front and back runs use SwitchAnim's default facing, so box is reset to unmirrored
            // on vertical legs.
            SwitchAnim(frontAsset, "Run");
            currType = type;
        }else if (type == XiaoPiAnim.Back)
        {
            SwitchAnim(backAsset, "Run");
            currType = type;
        }else if (type == XiaoPiAnim.LRWalk)
        {
            ChangeAsset(lrWalkAsset);
            skeleton.AnimationState.SetAnimation(0, "Run", true);
            currType = type;

            SwitchDir(toTran.position.x < fromTran.position.x);
            
        }else if (type == XiaoPiAnim.Work)
        {
            // Working shares the side-walk skeleton with a non-looping Stand animation, so no
            // asset swap happens when coming from a side walk.
            ChangeAsset(lrWalkAsset);
            skeleton.AnimationState.SetAnimation(0, "Stand", false);
            currType = type;
        }
        
    }

    void SwitchAnim(string assetName, string animName, bool _isLeft = true)
    {
        // The animation is set only when the asset changed; otherwise the current one keeps
        // playing.
        if (ChangeAsset(assetName))
        {
            skeleton.AnimationState.SetAnimation(0, animName, true);
        }

        SwitchDir(_isLeft);
    }

    bool ChangeAsset(string assetName)
    {
        // Returns false when the named asset is already loaded or cannot be found under Assist/,
        // leaving the skeleton unchanged.
        if (assetName == skeleton.skeletonDataAsset.name)
        {
            return false;
        }
        SkeletonDataAsset skeletonDataAsset = Resources.Load<SkeletonDataAsset>("Assist/" + assetName);
        if (skeletonDataAsset != null)
        {
            skeleton.skeletonDataAsset = skeletonDataAsset;
            skeleton.Initialize(true);
            skeleton.initialSkinName = "default";
            return true;
        }
        return false;
    }

    float proRatio = 1;
    public float speed = 0.8f;

    Vector3 dir = new Vector3(1, 0, 0);
}
