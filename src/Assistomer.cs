/*
 * Holds an assistant's path endpoints and progress between grid cells, its AssistAnim renderer,
 * current action, type, data and its Bitem bubble.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using EasyExcelGenerated;

public class Assistomer : MonoBehaviour
{
    public int targetIndex;
    public GridItem fromGrid;
    public GridItem toGrid;
    private float progressPath;
    private bool finding;

    public AssistAnim anim;
    public ActionType currActionType;
    public AssistType type;
    public AssistData data;
    bool isClean;

    public Bitem pao;
    public ParticleSystem showPar;
}
