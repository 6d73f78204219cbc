/*
 * Exercises the localization manager: Awake forces English, one Text is kept in step with key
 * whenever the language changes, and a UI call can switch the language. Pressing X logs the
 * scoreKey string followed by 560.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class LocalizationTest : MonoBehaviour
{
    public Text text;
    public string key;
    public string scoreKey;

    private void Awake()
    {
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage("en");
    }

    private void OnEnable()
    {
        // Subscribes only if a manager already exists; there is no retry, so a manager that
        // appears later never drives this text.
        if(LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage += new ChangeLanguageEventHandler(OnChangeLanguage);
        }       
    }

    private void OnDisable()
    {
        if(LanguageManager.HasInstance)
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
        if(Input.GetKeyDown(KeyCode.X))
        {
            // String concatenation, so the number is appended as text: "Score: " becomes "Score:
            // 560".
            Debug.Log(LanguageManager.Instance.GetTextValue(scoreKey) + 560);
        }
    }

    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {
        text.text = thisLanguageManager.GetTextValue(key);
    }

    public void ChangeLanugage(string s)
    {
        LanguageManager.Instance.ChangeLanguage(s);
    }
}
