/*
 * Holds the chosen language in a static field and broadcasts it through a static event to every
 * listener.
 */
using System;

public enum Language {TEST, GERMAN, ENGLISCH};

public class LanguageManager : SingletonMonoBehaviour<LanguageManager>
{
    public static event Action<Language> SetLanguage;

    private static Language currentLanguage = Language.ENGLISCH;

    void Start ()
    {
        ChangeLanguge (currentLanguage);
    }

    void OnLevelWasLoaded(int level)
    {
        // The static value outlives scene loads, so sending it again here updates the controllers
        // of the new scene.
        ChangeLanguge(currentLanguage);
    }

    public static void ChangeLanguge (Language lang)
    {
        switch (lang)
        {
            case Language.GERMAN:
                // Subscribers receive the event before currentLanguage is set. TEST matches no
                // case and changes nothing.
                if (SetLanguage != null)
                    SetLanguage (Language.GERMAN);
                currentLanguage = Language.GERMAN;
                break;
            case Language.ENGLISCH:
                if (SetLanguage != null)
                    SetLanguage (Language.ENGLISCH);
                currentLanguage = Language.ENGLISCH;
                break;
        }
    }
}
