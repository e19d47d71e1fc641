/*
 * Toggles automatic login from a button, keeping GameState.autologin, the stored "Autologin"
 * preference and the button's sprites in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Autologin : MonoBehaviour {

    public Sprite sprite;
    public Sprite spriteDown;
    public Image image;
    public Button button;

    SpriteState emptySpriteState = new SpriteState();
    SpriteState spriteState = new SpriteState();

    public MenuManager menu;

    void Awake(){
        
        // Awake stores the opposite of the saved value and SetAutologin then flips it back. For
        // example, a saved 1 gives false, which SetAutologin turns into true and shows spriteDown.
        if (PlayerPrefs.GetInt("Autologin") > 0)
        {
            menu.gameState.autologin = false;
        }
        else
        {
            menu.gameState.autologin = true;
        }

        spriteState.pressedSprite = spriteDown;
        SetAutologin();
    }

    void Update()
    {
    }

    /// <summary>
    /// Off shows the normal sprite with spriteDown as its pressed sprite, and on shows spriteDown
    /// with no pressed sprite.
    /// </summary>
    public void SetAutologin()
    {
        if (menu.gameState.autologin)
        {
            menu.gameState.autologin = false;
            PlayerPrefs.SetInt("Autologin", 0);
            image.sprite = sprite;
            button.spriteState = spriteState;
        }
        else
        {
            menu.gameState.autologin = true;
            PlayerPrefs.SetInt("Autologin", 1);
            image.sprite = spriteDown;
            button.spriteState = emptySpriteState;
        }
    }
}
