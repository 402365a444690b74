/*
 * Drifts a cloud from its placed position to endX over startMoveTime seconds, then loops forever:
 * each pass jumps back to startX and glides to endX again.
 */
using UnityEngine;
using DG.Tweening;
public class CloudMove : MonoBehaviour {
    public float startX;
    public float endX;
    public int moveTime;
    public int startMoveTime;
	// Use this for initialization
	void Start () {
        transform.DOLocalMoveX(endX, startMoveTime).SetEase(Ease.Linear).OnComplete(delegate () {
            RandomMove();
        }); ;
    }
    public void RandomMove() {
        // Range with int bounds excludes the top, so each pass takes 30 to 44 seconds.
        moveTime = UnityEngine.Random.Range(30,45);
        transform.GetRectTransform().anchoredPosition = new Vector2(startX, transform.GetRectTransform().anchoredPosition.y);
        transform.DOLocalMoveX(endX, moveTime).SetEase(Ease.Linear).OnComplete( delegate () {
            RandomMove();
        });
    }
}
