/*
 * Drives one inventory slot button and pairs it with the scene's Item_Manager, found by tag each
 * time the slot is enabled. setButtonID stores the two indices that identify the slot's item, and
 * equipThisItem passes them back to the manager. When the manager is in sell mode, a click toggles
 * the slot's highlight and adds it to or removes it from the sell list. Otherwise a click equips
 * the item. setUIText renders the slot's icon, frame, name and effect line from the item's type,
 * rarity, roll, image index and equipped flag, so setButtonID and OnEnable must run before any
 * click or render.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Container : MonoBehaviour {

	[Header("Text Objects")]
	public Text UIText;
	public Text percentageText;

	[Space(10)]
	[Header("Colour Sprites")]
	public Sprite whiteSprite;
	public Sprite greenSprite;
	public Sprite blueSprite;
	public Sprite purpleSprite;
	public Sprite yellowSprite;
	public Sprite redSprite;
	public Sprite defaultSprite;

	[Space(10)]
	[Header("Item Images")]
	public Sprite bootsSprite1;
	public Sprite bootsSprite2;
	public Sprite bootsSprite3;
	[Space(10)]
	public Sprite chestSprite1;
	public Sprite chestSprite2;
	public Sprite chestSprite3;
	[Space(10)]
	public Sprite glovesSprite1;
	public Sprite glovesSprite2;
	public Sprite glovesSprite3;
	[Space(10)]
	public Sprite hatSprite1;
	public Sprite hatSprite2;
	public Sprite hatSprite3;
	[Space(10)]
	public Sprite shovelSprite1;
	public Sprite shovelSprite2;
	public Sprite shovelSprite3;
	public Sprite shovelSprite4;
	public Sprite shovelSprite5;
	public Sprite shovelSprite6;
	[Space(10)]
	public Sprite boxSprite;

	[Space(10)]
	[Header("Main Item Boxes")]
	public Image mainBox;
	public Image ItemImage;

	[Space(10)]
	[Header("Script Accessors")]
	public Item_Manager currentIM;

	[Space(10)]
	private int buttonID;
	public int buttonList;

	[Header("Highlight Variables")]
	private bool highlighted;
	public Image highLightImage;

    void OnEnable()
    {
        // This runs on every enable, so a re-enabled slot fetches the manager again. If no object
        // carries the tag, the lookup returns null and GetComponent throws.
        currentIM = GameObject.FindGameObjectWithTag("Item_Manager").GetComponent<Item_Manager>();
    }
	/// <summary>
	/// Neither value is checked here; both are handed unchanged to every Item_Manager call this
	/// slot makes.
	/// </summary>
	public void setButtonID(int ID, int BL)
	{
		buttonList = BL;
		buttonID = ID;
	}
	/// <summary>
	/// Clears only the local marker and leaves the manager's sell list alone, so the caller must
	/// keep the two in agreement.
	/// </summary>
	public void setHighlightInactive()
	{
		highlighted = false;
		highLightImage.enabled = false;
	}
	/// <summary>
	/// Click handler that branches on the manager's sellMode flag as it stands at click time.
	/// </summary>
	public void equipThisItem()
	{
		if (currentIM.sellMode)
		{
			if (!highlighted)
			{
				// The slot is marked only when the manager accepts the item. A false return leaves
				// the slot unhighlighted and no other feedback is given here.
				if (currentIM.addItemToSellList(buttonID, buttonList))
				{
					highlighted = true;
					highLightImage.enabled = true;
				}
			}
			else
			{
				// The result of the removal is not checked, so the highlight is cleared whatever
				// the manager does.
				currentIM.removeItemFromSellList(buttonID, buttonList);

				highlighted = false;
				highLightImage.enabled = false;
			}
		}
		else
		{
			// The equip path never touches the highlight, so a highlight left over from sell mode
			// stays visible.
			currentIM.equipItem(buttonID, buttonList);
		}
	}
	/// <summary>
	/// itemImage picks an icon variant, r picks the frame sprite and name prefix, and roll is
	/// converted to a percentage by the manager.
	/// </summary>
	public void setUIText(Scroll_Items.itemTypes i, Scroll_Items.itemRarities r, int roll, int itemImage, bool equipped)
	{
		// Starts empty, so a type matched by no case ends with UIText cleared.
		string UItext = string.Empty;
		switch (i)
		{
		case Scroll_Items.itemTypes.shovel:
			// Shovels have six variants (0–5). Any other index leaves ItemImage showing its
			// previous sprite.
			switch (itemImage)
			{
			case 0:
				ItemImage.sprite = shovelSprite1;
				break;
			case 1:
				ItemImage.sprite = shovelSprite2;
				break;
			case 2:
				ItemImage.sprite = shovelSprite3;
				break;
			case 3:
				ItemImage.sprite = shovelSprite4;
				break;
			case 4:
				ItemImage.sprite = shovelSprite5;
				break;
			case 5:
				ItemImage.sprite = shovelSprite6;
				break;
			default:
				break;
			}
			// Names are the rarity prefix followed by the type word. Equipped items get a yellow
			// "(*)" in rich-text colour tags.
			if (!equipped)
				UItext = currentIM.getPrefix(r) + "Tool";
			else
				UItext = currentIM.getPrefix(r) + "Tool <Color=yellow>(*)</color>";
			// If getRoll returned 12, this line would read "+12% tapped dirt".
			percentageText.text = "+" + currentIM.getRoll(r, roll).ToString() + "% tapped dirt";
			// Rarity picks the frame. The two red rarities share one frame but overwrite the name
			// so the type word comes first and the prefix follows it.
			switch (r)
			{
			case Scroll_Items.itemRarities.white:
				mainBox.sprite = whiteSprite;
				break;
			case Scroll_Items.itemRarities.green:
				mainBox.sprite = greenSprite;
				break;
			case Scroll_Items.itemRarities.blue:
				mainBox.sprite = blueSprite;
				break;
			case Scroll_Items.itemRarities.purple:
				mainBox.sprite = purpleSprite;
				break;
			case Scroll_Items.itemRarities.yellow:
				mainBox.sprite = yellowSprite;
				break;
			case Scroll_Items.itemRarities.red1:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Tool" + currentIM.getPrefix(r);
				else
					UItext = "Tool" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			case Scroll_Items.itemRarities.red2:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Tool" + currentIM.getPrefix(r);
				else
					UItext = "Tool" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			default:
				break;
			}
			break;
		case Scroll_Items.itemTypes.hat:
			// Hats, like gloves, boots and jackets, have only three variants (0–2). Other indices
			// keep the old icon.
			switch (itemImage)
			{
			case 0:
				ItemImage.sprite = hatSprite1;
				break;
			case 1:
				ItemImage.sprite = hatSprite2;
				break;
			case 2:
				ItemImage.sprite = hatSprite3;
				break;
			default:
				break;
			}	if (!equipped)
				UItext = currentIM.getPrefix(r) + "Helmet";
			else
				UItext = currentIM.getPrefix(r) + "Helmet <Color=yellow>(*)</color>";
			// The armour cases repeat the shovel flow and differ only in the effect wording and
			// the type word.
			percentageText.text = "+" + currentIM.getRoll(r, roll).ToString() + "% chance of diamond or gnome blocks";
			switch (r)
			{
			case Scroll_Items.itemRarities.white:
				mainBox.sprite = whiteSprite;
				break;
			case Scroll_Items.itemRarities.green:
				mainBox.sprite = greenSprite;
				break;
			case Scroll_Items.itemRarities.blue:
				mainBox.sprite = blueSprite;
				break;
			case Scroll_Items.itemRarities.purple:
				mainBox.sprite = purpleSprite;
				break;
			case Scroll_Items.itemRarities.yellow:
				mainBox.sprite = yellowSprite;
				break;
			// The same red rule as for shovels applies: "Helmet" comes before the prefix.
			case Scroll_Items.itemRarities.red1:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Helmet" + currentIM.getPrefix(r);
				else
					UItext = "Helmet" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			case Scroll_Items.itemRarities.red2:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Helmet" + currentIM.getPrefix(r);
				else
					UItext = "Helmet" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			default:
				break;
			}
			break;
		case Scroll_Items.itemTypes.gloves:
			switch (itemImage)
			{
			case 0:
				ItemImage.sprite = glovesSprite1;
				break;
			case 1:
				ItemImage.sprite = glovesSprite2;
				break;
			case 2:
				ItemImage.sprite = glovesSprite3;
				break;
			default:
				break;
			}	if (!equipped)
				UItext = currentIM.getPrefix(r) + "Gloves";
			else
				UItext = currentIM.getPrefix(r) + "Gloves <Color=yellow>(*)</color>";
			// The roll is shown as a positive percentage boost, formatted as for shovels.
			percentageText.text = "+" + currentIM.getRoll(r, roll).ToString() + "% generator boost time";
			switch (r)
			{
			case Scroll_Items.itemRarities.white:
				mainBox.sprite = whiteSprite;
				break;
			case Scroll_Items.itemRarities.green:
				mainBox.sprite = greenSprite;
				break;
			case Scroll_Items.itemRarities.blue:
				mainBox.sprite = blueSprite;
				break;
			case Scroll_Items.itemRarities.purple:
				mainBox.sprite = purpleSprite;
				break;
			case Scroll_Items.itemRarities.yellow:
				mainBox.sprite = yellowSprite;
				break;
			case Scroll_Items.itemRarities.red1:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Gloves" + currentIM.getPrefix(r);
				else
					UItext = "Gloves" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			case Scroll_Items.itemRarities.red2:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Gloves" + currentIM.getPrefix(r);
				else
					UItext = "Gloves" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			default:
				break;
			}
			break;
		case Scroll_Items.itemTypes.boots:
			switch (itemImage)
			{
			case 0:
				ItemImage.sprite = bootsSprite1;
				break;
			case 1:
				ItemImage.sprite = bootsSprite2;
				break;
			case 2:
				ItemImage.sprite = bootsSprite3;
				break;
			default:
				break;
			}	if (!equipped)
				UItext = currentIM.getPrefix(r) + "Boots";
			else
				UItext = currentIM.getPrefix(r) + "Boots <Color=yellow>(*)</color>";
			// Built the same way; only the effect phrase differs.
			percentageText.text = "+" + currentIM.getRoll(r, roll).ToString() + "% auto-digger speed";
			switch (r)
			{
			case Scroll_Items.itemRarities.white:
				mainBox.sprite = whiteSprite;
				break;
			case Scroll_Items.itemRarities.green:
				mainBox.sprite = greenSprite;
				break;
			case Scroll_Items.itemRarities.blue:
				mainBox.sprite = blueSprite;
				break;
			case Scroll_Items.itemRarities.purple:
				mainBox.sprite = purpleSprite;
				break;
			case Scroll_Items.itemRarities.yellow:
				mainBox.sprite = yellowSprite;
				break;
			case Scroll_Items.itemRarities.red1:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Boots" + currentIM.getPrefix(r);
				else
					UItext = "Boots" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			case Scroll_Items.itemRarities.red2:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Boots" + currentIM.getPrefix(r);
				else
					UItext = "Boots" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			default:
				break;
			}
			break;
		case Scroll_Items.itemTypes.jacket:
			switch (itemImage)
			{
			case 0:
				ItemImage.sprite = chestSprite1;
				break;
			case 1:
				ItemImage.sprite = chestSprite2;
				break;
			case 2:
				ItemImage.sprite = chestSprite3;
				break;
			default:
				break;
			}	if (!equipped)
				UItext = currentIM.getPrefix(r) + "Jacket";
			else
				UItext = currentIM.getPrefix(r) + "Jacket <Color=yellow>(*)</color>";
			// The jacket states its roll as a reduction, with the number after the phrase instead
			// of a leading "+".
			percentageText.text = "Quarry mining times reduced by " + currentIM.getRoll(r, roll).ToString() + "%";
			switch (r)
			{
			case Scroll_Items.itemRarities.white:
				mainBox.sprite = whiteSprite;
				break;
			case Scroll_Items.itemRarities.green:
				mainBox.sprite = greenSprite;
				break;
			case Scroll_Items.itemRarities.blue:
				mainBox.sprite = blueSprite;
				break;
			case Scroll_Items.itemRarities.purple:
				mainBox.sprite = purpleSprite;
				break;
			case Scroll_Items.itemRarities.yellow:
				mainBox.sprite = yellowSprite;
				break;
			case Scroll_Items.itemRarities.red1:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Jacket" + currentIM.getPrefix(r);
				else
					UItext = "Jacket" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			case Scroll_Items.itemRarities.red2:
				mainBox.sprite = redSprite;
				if (!equipped)
					UItext = "Jacket" + currentIM.getPrefix(r);
				else
					UItext = "Jacket" + currentIM.getPrefix(r) + " <Color=yellow>(*)</color>";
				break;
			default:
				break;
			}
			break;
		// Fixed rewards: rarity, roll, itemImage and equipped are all ignored, and the frame
		// colour is fixed per type.
		case Scroll_Items.itemTypes.jackpot:
			ItemImage.sprite = boxSprite;
			UItext = "Dirt Cache";
			mainBox.sprite = yellowSprite;
			percentageText.text = "1,000,000 dirt blocks";
			break;
		case Scroll_Items.itemTypes.crate:
			ItemImage.sprite = boxSprite;
			UItext = "Crate";
			mainBox.sprite = greenSprite;
			percentageText.text = "Extra crate";
			break;
		case Scroll_Items.itemTypes.bonus:
			ItemImage.sprite = boxSprite;
			UItext = "Dirt Stash";
			mainBox.sprite = whiteSprite;
			percentageText.text = "100 dirt blocks";
			break;
		default:
			break;
		}
		// The name is written once at the end, so every case above only needs to set the local
		// string.
		UIText.text = UItext;
	}
}
