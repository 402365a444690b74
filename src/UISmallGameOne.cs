/*
 * The knife game runs as a per-frame loop in Update while playing is true. Each frame wheelAngle
 * grows, the wheel and every stuck knife are placed again from it, and the one knife in flight
 * moves up until it reaches the rim, where it is stuck at an angle that cancels the current turn.
 * A level ends in one of two ways: LaunchFail is called from a FlyCutter, which gets its
 * back-reference in NewCutter, or the last knife sticks. ClearCutters runs before each level and
 * on Hide, so no knives carry over.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Knife throwing. A level costs one play (FlyCutterCtro): the wheel turns with Config.StarCutter
/// knives already in it, and each tap throws one of Config.Count knives (prefab
/// Prefabs/UI/FlyCutter) up into it. A knife in flight that touches a stuck one fails the level;
/// sticking all of them passes it (EndLevel) and pays Config.Reward, or Config.ViewReward after a
/// video.
/// </summary>
public class UISmallGameOne : UIBase
{
    public RectTransform wheel;
    public Button startBtn;
    public Button throwBtn;
    public Button closeBtn;
    public Button addBtn;//看视频加次数
    public Text levelText;
    public Text countText;
    public Text timesText;
    public GameObject endBox;
    public Text endText;
    public Button getBtn;
    public Button videoBtn;

    public float wheelSpeed = 120f;//度每秒
    public float radius = 150f;
    public float throwSpeed = 3000f;
    public float throwFrom = 500f;//飞刀起点在轮心下方的距离
    public float cutterWidth = 30f;
    public float cutterLength = 100f;

    /// <summary>
    /// Parallel lists: angleList[i] is the angle of stuckList[i] on the wheel. Stick adds to both
    /// and ClearCutters clears both, so they always stay the same length.
    /// </summary>
    List<FlyCutter> stuckList = new List<FlyCutter>();
    List<float> angleList = new List<float>();
    /// <summary>
    /// At most one knife is in flight. Launch refuses while this is set, and Update clears it when
    /// the knife sticks.
    /// </summary>
    FlyCutter flying;
    float wheelAngle;
    int leftCount;
    bool playing;

    void Awake()
    {
        startBtn.onClick.AddListener(StartLevel);
        throwBtn.onClick.AddListener(Launch);
        closeBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            Hide();
        });
        addBtn.onClick.AddListener(() =>
        {
            Util.Singleton<AdControl>.Instance.ShowRwAd("flycutter_times", () =>
            {
                FlyCutterCtro.Instance.AddGameTimes(1);
                UpdateView();
            });
        });
        getBtn.onClick.AddListener(() => GetReward(FlyCutterCtro.Instance.Config.Reward, getBtn.transform));
        videoBtn.onClick.AddListener(() =>
        {
            Util.Singleton<AdControl>.Instance.ShowRwAd("flycutter_reward", () =>
            {
                GetReward(FlyCutterCtro.Instance.Config.ViewReward, videoBtn.transform);
            });
        });
    }

    public override void Show()
    {
        base.Show();
        FlyCutterCtro.Instance.RefreshData();
        endBox.SetActive(false);
        UpdateView();
    }

    public override void Hide()
    {
        playing = false;
        ClearCutters();
        base.Hide();
    }

    void UpdateView()
    {
        levelText.text = FlyCutterCtro.flyCutterData.MaxLevel.ToString();
        countText.text = leftCount.ToString();
        timesText.text = FlyCutterCtro.flyCutterData.PlayTimes.ToString();
        startBtn.gameObject.SetActive(!playing);
    }

    void StartLevel()
    {
        AudioManager.Instance.BtClick();
        // playing is checked first, so a tap during a level never calls PlayGame. A false from
        // PlayGame leaves the panel as it was.
        if (playing || !FlyCutterCtro.Instance.PlayGame())
        {
            return;
        }
        ClearCutters();
        endBox.SetActive(false);
        wheelAngle = 0;
        int star = FlyCutterCtro.Instance.Config.StarCutter;
        for (int i = 0; i < star; i++)
        {
            // Starting knives are spread evenly from the top. With star = 3 they sit at 180, 300
            // and 420 degrees from the lowest point.
            Stick(NewCutter(), 360f * i / star + 180f);
        }
        leftCount = FlyCutterCtro.Instance.Config.Count;
        playing = true;
        UpdateView();
    }

    FlyCutter NewCutter()
    {
        // Knives hang under the wheel's parent, not the wheel, so PlaceStuck must set their world
        // position every frame.
        FlyCutter cutter = Instantiate(Resources.Load<FlyCutter>("Prefabs/UI/FlyCutter"), wheel.parent);
        cutter.uismallGameOne = this;
        BoxCollider2D box = cutter.GetComponent<BoxCollider2D>();
        // A trigger collider is added when the prefab lacks one, and either way it is sized from
        // cutterWidth and cutterLength.
        if (box == null) box = cutter.gameObject.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(cutterWidth, cutterLength);
        return cutter;
    }

    // angle is measured on the wheel from its lowest point, turning with it.
    void Stick(FlyCutter cutter, float angle)
    {
        cutter.IsLaunch = false;
        stuckList.Add(cutter);
        angleList.Add(angle);
        PlaceStuck(stuckList.Count - 1);
    }

    void PlaceStuck(int i)
    {
        // sin and -cos put angle 0 straight below the centre. r adds half a knife so the knife's
        // centre sits outside the rim. With radius 150 and length 100, r = 200, and at 90 degrees
        // the knife is 200 to the right.
        float a = (angleList[i] + wheelAngle) * Mathf.Deg2Rad;
        float r = radius + cutterLength / 2;
        stuckList[i].transform.position = wheel.position + new Vector3(Mathf.Sin(a) * r, -Mathf.Cos(a) * r, 0);
        // The rotation equals the placement angle, so the knife stays along the radius as the
        // wheel turns.
        stuckList[i].transform.localEulerAngles = new Vector3(0, 0, angleList[i] + wheelAngle);
    }

    void Launch()
    {
        if (!playing || flying != null || leftCount <= 0) return;
        AudioManager.Instance.Play("Dart_Shot");
        flying = NewCutter();
        // The throw starts throwFrom below the wheel centre, which is 500 units with the default.
        flying.transform.position = wheel.position + new Vector3(0, -throwFrom, 0);
        flying.IsLaunch = true;
        leftCount--;
        UpdateView();
    }

    private void Update()
    {
        if (!playing) return;
        // wheelAngle grows without wrapping. Sin, cos and Euler angles take any value, and at the
        // default 120 a full turn takes 3 seconds.
        wheelAngle += wheelSpeed * Time.deltaTime;
        wheel.localEulerAngles = new Vector3(0, 0, wheelAngle);
        for (int i = 0; i < stuckList.Count; i++)
        {
            PlaceStuck(i);
        }
        if (flying == null) return;
        // This is where a stuck knife's centre sits at the wheel's bottom. With the defaults that
        // is 200 below the centre, so a throw from 500 below at 3000 a second takes about 0.1
        // seconds.
        float stickY = wheel.position.y - radius - cutterLength / 2;
        Vector3 pos = flying.transform.position + new Vector3(0, throwSpeed * Time.deltaTime, 0);
        // The knife keeps moving only while its next position is still below stickY. On the frame
        // it would reach the rim it is stuck instead, and PlaceStuck snaps it onto the rim.
        if (pos.y < stickY)
        {
            flying.transform.position = pos;
            return;
        }
        // Storing -wheelAngle makes angle + wheelAngle equal 0 in PlaceStuck. The knife lands at
        // the lowest point and from then on turns with the wheel.
        Stick(flying, -wheelAngle);
        flying = null;
        // Launch already took one from leftCount, so 0 here means the last thrown knife has just
        // stuck.
        if (leftCount == 0)
        {
            playing = false;
            FlyCutterCtro.Instance.EndLevel();
            EndBox("闯关成功", true);
        }
    }

    /// <summary>
    /// A thrown knife hit a stuck one: it falls away and the level is lost.
    /// </summary>
    public void LaunchFail(FlyCutter cutter)
    {
        // After the first call, playing is false, so any later hit in the same level does nothing.
        if (!playing) return;
        playing = false;
        if (flying != null)
        {
            // The losing knife drops and fades over half a second. It stays in flying, and Launch
            // stays blocked, until ClearCutters destroys it.
            flying.transform.DOLocalMoveY(flying.transform.localPosition.y - throwFrom, 0.5f);
            flying.canvasGroup.DOFade(0, 0.5f);
        }
        EndBox("挑战失败", false);
    }

    void EndBox(string text, bool win)
    {
        endText.text = text;
        // The reward buttons show only on a win, so a lost level pays nothing.
        getBtn.gameObject.SetActive(win);
        videoBtn.gameObject.SetActive(win);
        endBox.SetActive(true);
        UpdateView();
    }

    void ClearCutters()
    {
        foreach (FlyCutter c in stuckList)
        {
            if (c != null) Destroy(c.gameObject);
        }
        if (flying != null) Destroy(flying.gameObject);
        stuckList.Clear();
        angleList.Clear();
        flying = null;
    }

    void GetReward(float num, Transform from)
    {
        endBox.SetActive(false);
        // The reward flies as coins from the button that was pressed toward FlowScript.mThis.
        MonoSingleton<ThrowMoney>.Instance.CreateMoneyForFlow(from, num, 3, FlowScript.mThis.transform);
        UpdateView();
    }
}
