/*
 * Keeps a UI Text showing the localized value for localizedKey. It sets the text on Start and
 * again on every language change, and unsubscribes on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
  [RequireComponent(typeof(Text))]
  public class LocalizedText : MonoBehaviour
  {
    private Text textObject;
    
    public string localizedKey = "INSERT_KEY_HERE";      
        
    // Use this for initialization
    void Start()
    {
      textObject = GetComponent<Text>();

      LanguageManager languageManager = LanguageManager.Instance;
      languageManager.OnChangeLanguage += OnChangeLanguage;

      OnChangeLanguage(languageManager);
    }

        void OnDestroy()
        {
            // HasInstance is checked first so that teardown only goes through Instance when a
            // manager exists.
            if(LanguageManager.HasInstance)
            {
              LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }
        

    void OnChangeLanguage(LanguageManager languageManager)
    {
      // Reads from the singleton rather than the passed manager; both refer to the current
      // language.
      textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
    }
  }
}
