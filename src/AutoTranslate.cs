/*
 * Keeps a UI Text showing the localized string for key, with Hindi or English font and size to
 * match the loaded culture. On enable it fills the text at once and starts waiting for the
 * language manager so it can subscribe to language changes; on disable it unsubscribes. Every
 * refresh goes through OnChangeLanguage, which sets text, font and size together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using MELVANIA.Managers;

public class AutoTranslate : MonoBehaviour
{
    public string key;
    bool ifSubscribed;
    public int englishFontSize;

    private void OnEnable()
    {
        StartCoroutine("TrySubscription");
        GetComponent<Text>().text = LanguageManager.Instance.GetTextValue(key);
        ForcedOnChangeLanguage();
    }
    IEnumerator TrySubscription()
    {
        // The predicate is re-evaluated each frame until a manager exists and subscribes at that
        // moment, so the handler is attached once per enable.
        yield return new WaitUntil(() =>
        {
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
                return true;
            }
            return false;
        });
    }

    private void OnDisable()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= new ChangeLanguageEventHandler(OnChangeLanguage);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ForcedOnChangeLanguage()
    {
        OnChangeLanguage(LanguageManager.Instance);
    }

    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        Text t = GetComponent<Text>();
        t.text = thisLanguageManager.GetTextValue(key);
        if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "hi-IN")
        {
            t.font = FontsManager.instance.hindiFont;
            // Scales the English base size and truncates: 30 with a scale of 1.2 gives 36, and
            // with 1.25 gives 37.
            t.fontSize = (int)(englishFontSize * FontsManager.instance.scaleHindiFont);
        }
        else
        {
            t.font = FontsManager.instance.englishFont;
            t.fontSize = englishFontSize;
        }
    }
}
