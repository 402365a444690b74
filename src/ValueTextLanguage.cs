/*
 * Fills a per-language template on a Text component with Value. changeTxt picks the template for
 * the current LanguageManager language, and doChange keeps the text before the first '{' and after
 * the matching '}', putting Value in between. Languages not listed leave the text untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Util;
public class ValueTextLanguage : MonoBehaviour
{
    public string Value = "";
    private string m_DefaultTxt = "";
    public string m_ChineseTxt = "";
    public string m_EnglishTxt = "";
    public string m_EstonianTxt = "";
    public string m_FrenchTxt = "";
    public string m_GermanTxt = "";

    Text m_text = null;
    void Start()
    {
        // Without a Text component, doChange does nothing.
        m_text = gameObject.GetComponent<Text>();
        if (m_text != null)
        {
            m_DefaultTxt = m_text.text; 
        }
        changeTxt();
        InitEventListener();
    }
    /// <summary>
    /// Re-renders at once with the new value.
    /// </summary>
    public void SetValue(string value)
    {
        Value = value;
        changeTxt();
    }
    void OnDestroy()
    {
        RemoveEventListener();
    }

    public void InitEventListener()
    {
        if(LanguageManager.m_canChange)
        {
        }
    }

    void RemoveEventListener()
    {
        if(LanguageManager.m_canChange)
        {            
        }
    }
    public void changeTxt()
    {
        if (Singleton<LanguageManager>.Instance.getLanguage() == SystemLanguage.English)
        {
            doChange(m_EnglishTxt);
           
        }
        else if (Singleton<LanguageManager>.Instance.getLanguage() == SystemLanguage.ChineseSimplified
            || Singleton<LanguageManager>.Instance.getLanguage() == SystemLanguage.ChineseTraditional
            || Singleton<LanguageManager>.Instance.getLanguage() == SystemLanguage.Chinese)
        {
            doChange(m_ChineseTxt);
        }
        else if(Singleton<LanguageManager>.Instance.getLanguage() == SystemLanguage.Estonian)
        {
            doChange(m_EstonianTxt);
        }
        else if(Singleton<LanguageManager>.Instance.getLanguage() == SystemLanguage.French)
        {
            doChange(m_FrenchTxt);
        }
        //German
        else if(Singleton<LanguageManager>.Instance.getLanguage() == SystemLanguage.German)
        {
            doChange(m_GermanTxt);
        }
    }

    void doChange(string str)
    {
        if(str==null || str.Length<=0)return;
        if (m_text != null)
        {
            // Splitting on both braces turns "Score {n} pts" into "Score ", "n" and " pts", which
            // is shown as "Score " + Value + " pts". Text after a second placeholder is dropped. A
            // template without braces gives fewer than three parts, and an empty template returns
            // even earlier, so either leaves the current text as it is.
            string[] arr = str.Split(new char[]{'{','}'});
            if(arr.Length<=2)return;
            m_text.text = arr[0] + Value + arr[2];
        }
    }
}
