/*
 * Shows a Text and/or an Image in German or English, with a second "alternative" variant of each,
 * chosen by two flags. The component subscribes in Awake to the static language event and applies
 * whatever language it is sent. ToggleAlternative swaps the variant and redraws with the last
 * language received. Either component may be missing from the object, and that side is then left
 * alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageController : MonoBehaviour
{
    [SerializeField]
    private bool alternativeWithController;

    [SerializeField]
    Sprite germanSprite;
    [SerializeField]
    Sprite englischSprite;

    [SerializeField]
    Sprite alternativeGermanSprite;
    [SerializeField]
    Sprite alternativeEnglischSprite;

    [TextArea(1, 20)]
    [SerializeField]
    private string germanText = string.Empty;
    [TextArea(1, 20)]
    [SerializeField]
    private string englischText = string.Empty;
    [TextArea(1, 20)]
    [SerializeField]
    private string alternativeGermanText = string.Empty;
    [TextArea(1, 20)]
    [SerializeField]
    private string alternativeEnglischText = string.Empty;

    /// <summary>
    /// The last language applied. It stays ENGLISCH until the first broadcast, so a
    /// ToggleAlternative before then redraws in English.
    /// </summary>
    Language currentLanguage = Language.ENGLISCH;

    private bool isAlternative;

    private Text text;
    private Image image;

    private void Awake()
    {
        text = GetComponent<Text>();
        image = GetComponent<Image>();

        // Subscribing in Awake, before any Start runs, lets this object receive the broadcast that
        // LanguageManager sends from its Start.
        LanguageManager.SetLanguage += OnLanguageChange;

        if (alternativeWithController)
        {
            // The flag is read only once, here; later controller changes do not alter the variant
            // unless ToggleAlternative is called.
            isAlternative = ControllerDetector.IsXboxControllerConected;
        }
    }

    private void OnDestroy()
    {
        // The event is static, so without this it would keep calling into a destroyed component.
        LanguageManager.SetLanguage -= OnLanguageChange;
    }

    private void OnLanguageChange(Language _lang)
    {
        // TEST is ignored entirely: neither the stored language nor the display changes.
        if (_lang != Language.TEST)
        {
            currentLanguage = _lang;

            UpdateText(currentLanguage, isAlternative);
            UpdateSprite(currentLanguage, isAlternative);
        }
    }

    private void UpdateText(Language _lang, bool _isAlternativeText)
    {
        if(text != null)
        {
            // Exactly one of the four combinations matches; any other language value writes
            // nothing.
            if (_lang == Language.GERMAN && _isAlternativeText == false)
            {
                text.text = germanText;
            }
            else if (_lang == Language.GERMAN && _isAlternativeText == true)
            {
                text.text = alternativeGermanText;
            }
            else if (_lang == Language.ENGLISCH && _isAlternativeText == false)
            {
                text.text = englischText;
            }
            else if (_lang == Language.ENGLISCH && _isAlternativeText == true)
            {
                text.text = alternativeEnglischText;
            }
        }
    }

    private void UpdateSprite(Language _lang, bool _isAlternativeSprite)
    {
        if (image != null)
        {
            if (_lang == Language.GERMAN && _isAlternativeSprite == false)
            {
                image.sprite = germanSprite;
            }
            else if (_lang == Language.GERMAN && _isAlternativeSprite == true)
            {
                image.sprite = alternativeGermanSprite;
            }
            else if (_lang == Language.ENGLISCH && _isAlternativeSprite == false)
            {
                image.sprite = englischSprite;
            }
            else if (_lang == Language.ENGLISCH && _isAlternativeSprite == true)
            {
                image.sprite = alternativeEnglischSprite;
            }
        }
    }

    public void ToggleAlternative()
    {
        isAlternative = !isAlternative;

        UpdateText(currentLanguage, isAlternative);
        UpdateSprite(currentLanguage, isAlternative);
    }
}
