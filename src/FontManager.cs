/*
 * Keeps one persistent FontManager across scenes and picks a font for the current language,
 * falling back to a default.
 */
using UnityEngine;



public class FontManager : MonoBehaviour {
    /// <summary>
    /// Static, so only the first FontManager to wake survives; later copies destroy their
    /// GameObject.
    /// </summary>
    static bool created = false;
	private static FontManager _instance = null;
    public Font DefaultFont;
    public languageFont[] languageFonts;

	public static FontManager instance{
		get{
			if(_instance == null){
				_instance = (FontManager)FindObjectOfType(typeof(FontManager)); 
			}
			return _instance;
		}
	}

	void Awake(){
        if (!created)
        {
            created = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
	}

    /// <summary>
    /// Linear search with exact string equality; the first entry matching the language wins,
    /// otherwise DefaultFont.
    /// </summary>
    public Font GetFont()
    {
        string language = BellariaUtils.GetLanguageString();
        for (int i = 0; i < languageFonts.Length; i++)
        { 
            if(languageFonts[i].language.Equals(language)){
                return languageFonts[i].font;
            }
        }
        return DefaultFont;
    }

    [System.Serializable]
    public class languageFont
    {
        public string language;
        public Font font;
    }

}
