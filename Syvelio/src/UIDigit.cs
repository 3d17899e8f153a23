/*
 * Displays a number as up to three digit images. Each sprite path comes from the atlas pattern
 * with {0} replaced by one digit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDigit : MonoBehaviour
{
    public Image theUnit;
    public Image theDecade;
    public Image theHundred;
    public int current;

    private string atlas = "UIAtlas/AtlasRGB/UI_main_icon/VIP_{0}";
    public void SetAtlas(string atlas)
    {
        if (string.IsNullOrEmpty(atlas) || atlas == this.atlas)
            return;

        this.atlas = atlas;
        UpdateDigit();
    }

    public void SetNumber(int number)
    {
        // Setting the same number again does nothing, and because current starts at 0,
        // SetNumber(0) alone never draws anything.
        if (current != number)
        {
            current = number;
            UpdateDigit();
        }
    }

    /// <summary>
    /// For current = 57 the unit gets sprite 7, the decade gets 5 and is shown, and the hundred
    /// gets 0 and is hidden. For 1234, only 234 is shown.
    /// </summary>
    void UpdateDigit()
    {
        int num = current;
        if (theUnit != null)
        {
            uGUI_LuaManager.GetInstance().SetSprite(theUnit, string.Format(atlas, num % 10));
        }

        num /= 10;
        if (theDecade != null)
        {
            uGUI_LuaManager.GetInstance().SetSprite(theDecade, string.Format(atlas, num % 10));
            theDecade.gameObject.SetActive(current >= 10);
        }

        num /= 10;
        if (theHundred != null)
        {
            uGUI_LuaManager.GetInstance().SetSprite(theHundred, string.Format(atlas, num % 10));
            theHundred.gameObject.SetActive(current >= 100);
        }
    }
}
