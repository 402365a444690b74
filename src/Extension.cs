/*
 * Static extension helpers: a dictionary lookup that yields the default value on a missing key, a
 * copy of the values, a RectTransform fetch, an animation clip length lookup by name and a DOTween
 * turntable spin that reports which slot was chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public static class Extension
{


    #region Dictionary

    /// <summary>
    /// 获取指定键的值
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    /// <param name="dict"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public static TValue TryGet<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key)
    {
        TValue value;
        // The bool result of TryGetValue is ignored; on a missing key value stays default(TValue),
        // e.g. 0 or null.
        dict.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// 获取字典的值集合
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    /// <param name="dict"></param>
    /// <returns></returns>
    public static List<TValue> GetValueList<TKey, TValue>(this Dictionary<TKey, TValue> dict)
    {
        // The list is a copy taken now, so later dictionary changes do not show in it.
        return new List<TValue>(dict.Values);
    }

    #endregion

    #region Transform
    public static RectTransform GetRectTransform(this Transform transform)
    {
        return transform.GetComponent<RectTransform>();
    }
    #endregion

    #region Animator

    public static float GetClipLength(this Animator animator, string clip)
    {
        // 0 covers every failure: no animator, empty name, no controller, no clips, or no clip
        // with that name.
        if (null == animator || string.IsNullOrEmpty(clip) || null == animator.runtimeAnimatorController)
        {
            return 0;
        }

        var ac = animator.runtimeAnimatorController;
        var acs = ac.animationClips;
        if (null == acs || acs.Length <= 0) { return 0; }
        AnimationClip animationClip = null;
        for (int i = 0, length = acs.Length; i < length; i++)
        {
            animationClip = ac.animationClips[i];
            if (null != animationClip && animationClip.name == clip)
            {
                return animationClip.length;
            }
        }
        return 0;
    }
    #endregion

    #region 转盘
    public static int StartTurn(this RectTransform transTurntableTrans, float distance, float time, bool isRange, int rangeNum, DG.Tweening.TweenCallback callback = null, params Sprite[] sprites)
    {
        float a = 0;
        int randomAngle = 0;
        if (isRange)
        {
            // 1800° is five full turns; rangeNum picks a 45° slot, so 3 ends at 1935°.
            // FastBeyond360 makes the tween spin through all the turns instead of taking the
            // shortest way.
            a = 1800 + (rangeNum * 45);
        }
        else
        {
            randomAngle = UnityEngine.Random.Range(0, 360);
            a = 1800 + randomAngle;
        }
        transTurntableTrans.DOLocalRotate(new Vector3(0, 0, a), time, DG.Tweening.RotateMode.FastBeyond360).OnComplete(callback);
        if (isRange)
        {
            return rangeNum;
        }

        // Returns at once, before the spin ends; Range(0, 360) gives 0–359, and integer division
        // by 60 maps e.g. 250 to 4, so the result is 0–5.
        return randomAngle / 60;
    }
    #endregion
}
