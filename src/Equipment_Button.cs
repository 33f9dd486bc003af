/*
 * Fills one equipment button in one of two ways: a centered placeholder message on the default
 * background, or a two-line rich-text label for an equipped item and its active roll, with a
 * background sprite chosen from the item's rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Equipment_Button : MonoBehaviour
{
    public Image itemRarity;
    public Text itemName;
    public Sprite buttonDefault;
    public Sprite rarityWhite;
    public Sprite rarityGreen;
    public Sprite rarityBlue;
    public Sprite rarityPurple;
    public Sprite rarityYellow;
    public Sprite rarityRed;

    public void setButtonEmpty(string message)
    {
        // Alignment is set on every call because setButtonVars switches the same text to
        // left-aligned.
        itemName.alignment = TextAnchor.MiddleCenter;
        itemRarity.sprite = buttonDefault;
        itemName.text = message;
    }

    public void setButtonVars(string prefix, string item, string itemRoll, Scroll_Items.itemRarities r)
    {
        itemName.alignment = TextAnchor.MiddleLeft;
        // The label is built before the switch so every rarity gets it. Only the two red rarities
        // rebuild it with the item before the prefix: prefix "A" and item "B" read "AB" normally
        // but "BA" for red1 and red2.
        itemName.text = ("<color=lime>(Equipped)</color> <color=white>" + prefix + item + "</color>\n<color=lime>(Active)</color> <color=white>"+itemRoll+"</color>");
        // A rarity with no case here keeps whatever sprite the button last had.
        switch (r)
        {
            case Scroll_Items.itemRarities.white:
                itemRarity.sprite = rarityWhite;
                break;
            case Scroll_Items.itemRarities.green:
                itemRarity.sprite = rarityGreen;
                break;
            case Scroll_Items.itemRarities.blue:
                itemRarity.sprite = rarityBlue;
                break;
            case Scroll_Items.itemRarities.purple:
                itemRarity.sprite = rarityPurple;
                break;
            case Scroll_Items.itemRarities.yellow:
                itemRarity.sprite = rarityYellow;
                break;
            case Scroll_Items.itemRarities.red1:
                itemRarity.sprite = rarityRed;
                itemName.text = ("<color=lime>(Equipped)</color> <color=white>" + item + prefix + "</color>\n<color=lime>(Active)</color> <color=white>" + itemRoll + "</color>");
                break;
            case Scroll_Items.itemRarities.red2:
                itemRarity.sprite = rarityRed;
                itemName.text = ("<color=lime>(Equipped)</color> <color=white>" + item + prefix + "</color>\n<color=lime>(Active)</color> <color=white>" + itemRoll + "</color>");
                break;
        }


    }
}
