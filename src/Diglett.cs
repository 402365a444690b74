/*
 * Animates one mole in its hole and scores it when clicked. DiglettUp raises the visible image,
 * enables the button and marks the mole up. When the rise finishes, AutoDown disables the button
 * after 1.5 s and sinks the image, and the sink frees the hole. Beaten, on a click while the mole
 * is up, cancels that pending sink and plays the hammer. 0.15 s later it reports the hit, swaps to
 * the beaten image, flashes the score and sinks both images. isUp blocks repeat clicks, and
 * hole.CanRefresh is set back to true only when a sink finishes.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine.UI;

public class Diglett : MonoBehaviour
{
    #region 组件

    public UISmallGameTwo smallGameTwo;
    public DiglettHole hole;
    public DiglettType type;

    public CanvasGroup showImage;
    public CanvasGroup beatenImage;
    public CanvasGroup showScore;
    public GameObject par;
    public Text scoreText;

    public Button btn;

    #endregion

    #region 变量

    private int score = int.MinValue;
    /// <summary>
    /// Read once from the config and cached, with int.MinValue meaning not yet read: Score[0] for a
    /// bomb, Score[1] for a super mole, Score[2] for every other type.
    /// </summary>
    public int Score
    {
        get
        {
            if (score == int.MinValue)
            {
                if (type == DiglettType.bomb)
                {
                    score = PlayDiglettCtro.Instance.Config.Score[0];
                }
                else if (type == DiglettType.superDiglett)
                {
                    score = PlayDiglettCtro.Instance.Config.Score[1];
                }
                else
                {
                    score = PlayDiglettCtro.Instance.Config.Score[2];
                }
            }

            return score;
        }
    }

    private float downPosY = -125f;
    private float upPosY = 50f;

    private bool isUp;

    private Tween autoDownTweener;

    private int autoDownTimeId;

    #endregion

    #region  生命周期

    private void Start()
    {
        btn.onClick.AddListener(Beaten);

        showImage.transform.localPosition = new Vector3(0, downPosY, 0);
        beatenImage.transform.localPosition = new Vector3(0, downPosY, 0);

        btn.interactable = false;
    }

    #endregion

    #region 辅助函数

    private void Beaten()
    {
        if (isUp)
        {
            // Cleared at once so that a second click during the 0.15 s delay does nothing.
            isUp = false;
            hole.PlayHammer();
            if (autoDownTweener != null)
            {
                autoDownTweener.Kill();
            }
            // The timer that closes clicks goes too, or it would close the next mole's.
            MonoSingleton<TimerSystem>.Instance.DeleteTimeTask(autoDownTimeId);

            MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
                {
                    AudioManager.Instance.Play("Hit");
                    if (type == DiglettType.bomb)
                    {
                        AudioManager.Instance.Play("Egg_Bomb");
                    }
                    else
                    {
                        AudioManager.Instance.Play("Vertigo");
                    }
                
                    smallGameTwo.DiglettBeaten(this);
                    // The beaten image starts where the visible one is, so the swap shows no jump.
                    beatenImage.transform.localPosition = showImage.transform.localPosition;
                    showImage.gameObject.SetActive(false);
                    beatenImage.gameObject.SetActive(true);
                    par.SetActive(true);

                    // A positive score gets a plus sign: 10 shows as +10, while -5 and 0 show as
                    // they are.
                    scoreText.text = Score > 0 ? string.Format("+{0}", Score) : string.Format("{0}", Score);
                    showScore.DOFade(1, 0.5f).OnComplete(() => { showScore.DOFade(0, 0.5f); });

                    MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => { par.SetActive(false); }, 0.15f);

                    // Both images sink after 0.2 s, but only the visible image's completion frees
                    // the hole and resets the button.
                    beatenImage.transform.DOLocalMoveY(downPosY, 0.2f).SetDelay(.2f);
                    showImage.transform.DOLocalMoveY(downPosY, 0.2f).SetDelay(.2f).OnComplete(() =>
                    {
                        hole.CanRefresh = true;
                        btn.interactable = false;
                        isUp = false;
                        par.SetActive(false);
                    });
                }
                , 0.15f
            );
        }
    }

    void AutoDown()
    {
        if (!isUp)
        {
            return;
        }

        // Kept so that Beaten can delete this task if the mole is hit first.
        autoDownTimeId = MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => { btn.interactable = false; }, 1.5f);
        autoDownTweener = showImage.transform.DOLocalMoveY(downPosY, 0.2f).SetDelay(1.5f).OnComplete(() =>
        {
            hole.CanRefresh = true;
            btn.interactable = false;
            isUp = false;
            par.SetActive(false);
        });
    }

    #endregion

    #region 外部方法

    public void DiglettUp()
    {
        // DiglettHole calls this before it clears CanRefresh, so the check passes there; a mole
        // that is already up is left alone.
        if (isUp || !hole.CanRefresh)
        {
            return;
        }

        // If the mole is hit during this 0.2 s rise, isUp is already false and AutoDown returns at
        // once.
        showImage.transform.DOLocalMoveY(upPosY, 0.2f).OnComplete(() => AutoDown());

        btn.interactable = true;
        showImage.gameObject.SetActive(true);
        beatenImage.gameObject.SetActive(false);
        par.SetActive(false);

        isUp = true;
    }

    #endregion
}
