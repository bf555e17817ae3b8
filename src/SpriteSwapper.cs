/*
 * Cycles a UI Image through a sprite array, starting from a configured index.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteSwapper : MonoBehaviour
{

    [SerializeField] private int startSpriteIndex;
    [SerializeField] private Sprite[] sprites;
    
    private int currentSpriteIndex;
    private Image image;

    // Use this for initialization
    void Awake ()
	{
	    image = GetComponent<Image>();
	    currentSpriteIndex = startSpriteIndex;
	}
	
	public void ShowNextSprite()
	{
		// Advances the index and wraps to 0 past the end; with 3 sprites, index 2 goes to 0.
		currentSpriteIndex++;
		if (currentSpriteIndex >= sprites.Length)
		{
			currentSpriteIndex = 0;
		}
		image.sprite = sprites[currentSpriteIndex];
	}

}
