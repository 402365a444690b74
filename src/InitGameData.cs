/*
 * A MonoBehaviour whose Awake hook contains no code.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;



public class InitGameData : MonoBehaviour
{
    void Awake()
    {
    }
}
