/*
 * A round runs on two InvokeRepeating timers that StartGame starts: RaiseDiglett from time 0 every
 * Config.Speed seconds, and CountDown every second from the first second. StopGame clears playing
 * and cancels both by method name, and it runs when the countdown ends and on Hide. Awake links
 * each hole's three moles back to their hole and this panel, so hits come back through
 * DiglettBeaten. score and timeLeft are reset only in StartGame, so after a round the view keeps
 * the last values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Whack-a-mole. A round costs one play (PlayDiglettCtro), lasts Config.GameTime seconds and
/// raises a mole in a random hole every Config.Speed seconds; hits add the mole's score. At the end
/// the best score is kept and Config.Reward (or Config.ViewReward after a video) is paid in coins.
/// </summary>
public class UISmallGameTwo : UIBase
{
    public List<DiglettHole> holes;
    public Button startBtn;
    public Button closeBtn;
    public Button addBtn;//看视频加次数
    public Text scoreText;
    public Text timeText;
    public Text timesText;
    public Text maxScoreText;
    public GameObject endBox;
    public Text endScoreText;
    public Button getBtn;
    public Button videoBtn;

    int score;
    int timeLeft;
    bool playing;

    void Awake()
    {
        foreach (DiglettHole hole in holes)
        {
            hole.diglett.type = DiglettType.normal;
            hole.bomb.type = DiglettType.bomb;
            hole.superDiglett.type = DiglettType.superDiglett;
            // Each mole gets its hole and this panel, which is the path a hit takes to
            // DiglettBeaten.
            foreach (Diglett d in new[] { hole.diglett, hole.bomb, hole.superDiglett })
            {
                d.hole = hole;
                d.smallGameTwo = this;
            }
        }
        startBtn.onClick.AddListener(StartGame);
        closeBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.BtClick();
            Hide();
        });
        addBtn.onClick.AddListener(() =>
        {
            Util.Singleton<AdControl>.Instance.ShowRwAd("diglett_times", () =>
            {
                PlayDiglettCtro.Instance.AddGameTimes(1);
                UpdateView();
            });
        });
        getBtn.onClick.AddListener(() => GetReward(PlayDiglettCtro.Instance.Config.Reward, getBtn.transform));
        videoBtn.onClick.AddListener(() =>
        {
            Util.Singleton<AdControl>.Instance.ShowRwAd("diglett_reward", () =>
            {
                GetReward(PlayDiglettCtro.Instance.Config.ViewReward, videoBtn.transform);
            });
        });
    }

    public override void Show()
    {
        base.Show();
        PlayDiglettCtro.Instance.RefreshData();
        endBox.SetActive(false);
        UpdateView();
    }

    public override void Hide()
    {
        StopGame();
        base.Hide();
    }

    void UpdateView()
    {
        scoreText.text = score.ToString();
        timeText.text = timeLeft.ToString();
        timesText.text = PlayDiglettCtro.playDiglettData.PlayTimes.ToString();
        maxScoreText.text = PlayDiglettCtro.playDiglettData.MaxScore.ToString();
        startBtn.gameObject.SetActive(!playing);
    }

    void StartGame()
    {
        AudioManager.Instance.BtClick();
        // playing is checked first, so a tap during a round never calls PlayGame. A false from
        // PlayGame leaves the panel unchanged.
        if (playing || !PlayDiglettCtro.Instance.PlayGame())
        {
            return;
        }
        score = 0;
        timeLeft = PlayDiglettCtro.Instance.Config.GameTime;
        playing = true;
        endBox.SetActive(false);
        UpdateView();
        // The timers are found by name, so these strings must match the method names. With
        // GameTime 30, CountDown runs at 1 through 30 seconds and ends the round at 30.
        InvokeRepeating("RaiseDiglett", 0f, PlayDiglettCtro.Instance.Config.Speed);
        InvokeRepeating("CountDown", 1f, 1f);
    }

    // A random free hole raises one of its moles.
    void RaiseDiglett()
    {
        // Starting at a random hole and wrapping tries each hole once. With 6 holes and start 4
        // the order is 4, 5, 0, 1, 2, 3. When no hole accepts, nothing rises this tick.
        int start = Random.Range(0, holes.Count);
        for (int i = 0; i < holes.Count; i++)
        {
            if (holes[(start + i) % holes.Count].DiglettUp())
            {
                return;
            }
        }
    }

    void CountDown()
    {
        timeLeft--;
        // Using <= also ends at the first tick a round whose GameTime is 0 or less.
        if (timeLeft <= 0)
        {
            // The timers stop before EndGame records the score, so no later tick changes it. A hit
            // after that adds nothing, because playing is false.
            StopGame();
            PlayDiglettCtro.Instance.EndGame(score);
            endScoreText.text = score.ToString();
            endBox.SetActive(true);
        }
        UpdateView();
    }

    void StopGame()
    {
        playing = false;
        CancelInvoke("RaiseDiglett");
        CancelInvoke("CountDown");
    }

    public void DiglettBeaten(Diglett d)
    {
        if (!playing) return;
        score += d.Score;
        UpdateView();
    }

    void GetReward(float num, Transform from)
    {
        endBox.SetActive(false);
        // The reward flies as coins from the pressed button toward FlowScript.mThis.
        MonoSingleton<ThrowMoney>.Instance.CreateMoneyForFlow(from, num, 3, FlowScript.mThis.transform);
        UpdateView();
    }
}
