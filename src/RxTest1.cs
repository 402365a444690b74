/*
 * Tries out UniRx streams: a button click with an empty handler, a one-shot mouse-button stream,
 * and a ReactiveProperty subscription.
 */
using System;
using UnityEngine;
using UniRx;
public class RxTest1 : MonoBehaviour
{
    public UnityEngine.UI.Button t;
    public ReactiveProperty<int> age = new ReactiveProperty<int>(0);
    // Start is called before the first frame update
    void Start()
    {
        t.OnClickAsObservable().Subscribe(_ =>
        {

        });
        // Passes frames with a left click, then First completes on the first one where the right
        // button is also pressed that frame.
        Observable.EveryUpdate().Where((x, y) => Input.GetMouseButtonDown(0)).First(_ => Input.GetMouseButtonDown(1)).Select(x => "").Subscribe(_ =>
         {
             Debug.Log("调用");
         }).AddTo(this);



        //---------------------------------------------------------------

        age.Subscribe(_ =>
        {
            Debug.Log("调用age");
        });
        // The ReactiveProperty emits its current value on subscribe, so the handler logs once then
        // and again here.
        age.Value = 1;

        Observable.WhenAll();
    }

}
