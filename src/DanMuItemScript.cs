/*
 * Shows the given string in the tip text and recolors it with a random, fully opaque RGB color.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class DanMuItemScript : MonoBehaviour
{
    public Text tip;
    public void ChangeTip(string s)
    {
        tip.text = s;
        tip.color = new Color(UnityEngine.Random.Range(0, 1f), UnityEngine.Random.Range(0, 1f), UnityEngine.Random.Range(0, 1f));
    }
}
