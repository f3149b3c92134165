using UnityEngine;
using SmartLocalization;

/// <summary>
/// Shows the translation of Key on this object's TextMesh: when Key or the text is set, on enable
/// and when the language is loaded. A key with no translation shows itself, so callers may also
/// pass final text. The argument fills the translation's {0}, or is appended when there is none.
/// Unless told otherwise, a translation is shown in upper case.
/// </summary>
public class Translatable : MonoBehaviour
{
	[SerializeField]
	private string key = string.Empty;
	private string argument = string.Empty;
	private bool upperCase = true;

	public string Key
	{
		get
		{
			return key;
		}
		set
		{
			SetText(value);
		}
	}

	/// <summary>
	/// Loads the texts of the game's language.
	/// </summary>
	public static void Init()
	{
		LanguageManager.Instance.ChangeLanguage(BellariaUtils.GetLanguageString());
	}

	public static string GetTranslation(string key)
	{
		return GetTranslation(key, string.Empty, true);
	}

	public static string GetTranslation(string key, bool upperCase)
	{
		return GetTranslation(key, string.Empty, upperCase);
	}

	public static string GetTranslation(string key, string argument)
	{
		return GetTranslation(key, argument, true);
	}

	public static string GetTranslation(string key, string argument, bool upperCase)
	{
		string text = LanguageManager.Instance.GetTextValue(key);
		if (text == null)
		{
			return key + argument;
		}
		if (upperCase)
		{
			text = text.ToUpper();
		}
		return text.Contains("{0}") ? text.Replace("{0}", argument) : text + argument;
	}

	public void SetText(string text)
	{
		SetText(text, string.Empty, true);
	}

	public void SetText(string text, bool upperCase)
	{
		SetText(text, string.Empty, upperCase);
	}

	public void SetText(string text, string argument)
	{
		SetText(text, argument, true);
	}

	public void SetText(string text, string argument, bool upperCase)
	{
		this.key = text;
		this.argument = argument;
		this.upperCase = upperCase;
		ShowText();
	}

	void OnEnable()
	{
		LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
		ShowText();
	}

	void OnDisable()
	{
		if (LanguageManager.HasInstance)
		{
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}

	void OnChangeLanguage(LanguageManager languageManager)
	{
		ShowText();
	}

	private void ShowText()
	{
		GetComponent<TextMesh>().text = GetTranslation(key, argument, upperCase);
	}
}
