/*
 * Fills a small item slot with an icon sprite and a rarity frame sprite. The item type chooses the
 * set of icons. For shovel, hat, gloves, boots and jacket, itemImage picks the icon and the rarity
 * picks the frame. The jackpot, crate and bonus types always use the box icon with a fixed frame,
 * whatever the rarity or image index. An index or rarity with no case here leaves that image
 * showing its previous sprite. A type with no case leaves both images unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class Small_Item_Container : MonoBehaviour {

	/// <summary>
	/// Frame sprites by rarity. red1 and red2 both use redSprite.
	/// </summary>
	[Header ("Base Colour Images")]
	public Sprite whiteSprite;
	public Sprite greenSprite;
	public Sprite blueSprite;
	public Sprite purpleSprite;
	public Sprite yellowSprite;
	public Sprite redSprite;

	/// <summary>
	/// mainBox shows the rarity frame and ItemImage shows the item icon.
	/// </summary>
	[Header ("Container Images")]
	[Space(10)]
	public Image mainBox;
	public Image ItemImage;

	/// <summary>
	/// Icons per item type, picked by a zero-based index. Shovels have six; every other type has
	/// three.
	/// </summary>
	[Header ("Item Images")]
	[Space(10)]
	public Sprite shovelSprite1;
	public Sprite shovelSprite2;
	public Sprite shovelSprite3;
	public Sprite shovelSprite4;
	public Sprite shovelSprite5;
	public Sprite shovelSprite6;
	 
	[Space(10)]
	public Sprite hatSprite1;
	public Sprite hatSprite2;
	public Sprite hatSprite3;

	[Space(10)]
	public Sprite glovesSprite1;
	public Sprite glovesSprite2;
	public Sprite glovesSprite3;

	[Space(10)]
	public Sprite bootsSprite1;
	public Sprite bootsSprite2;
	public Sprite bootsSprite3;

	[Space(10)]
	public Sprite chestSprite1;
	public Sprite chestSprite2;
	public Sprite chestSprite3;

	public Sprite boxSprite;

	/// <summary>
	/// itemImage is zero-based. For example, hat with index 2 shows hatSprite3, and shovel with
	/// index 6 has no case and keeps the old icon.
	/// </summary>
	public void setUIText (Scroll_Items.itemTypes i, Scroll_Items.itemRarities r, int itemImage) {

		switch (i) {
		case Scroll_Items.itemTypes.shovel: 
			// Shovel is the only type that accepts indices 3 to 5.
			switch (itemImage) {
			case 0: ItemImage.sprite = shovelSprite1; break;
			case 1: ItemImage.sprite = shovelSprite2; break;
			case 2: ItemImage.sprite = shovelSprite3; break;
			case 3: ItemImage.sprite = shovelSprite4; break;
			case 4: ItemImage.sprite = shovelSprite5; break;
			case 5: ItemImage.sprite = shovelSprite6; break;
			}
			// The same rarity-to-frame mapping is repeated for every wearable type.
			switch (r) {
			case Scroll_Items.itemRarities.white: mainBox.sprite = whiteSprite; break;
			case Scroll_Items.itemRarities.green: mainBox.sprite = greenSprite; break;
			case Scroll_Items.itemRarities.blue: mainBox.sprite = blueSprite; break;
			case Scroll_Items.itemRarities.purple: mainBox.sprite = purpleSprite; break;
			case Scroll_Items.itemRarities.yellow: mainBox.sprite = yellowSprite; break;
			case Scroll_Items.itemRarities.red1: mainBox.sprite = redSprite; break;
			case Scroll_Items.itemRarities.red2: mainBox.sprite = redSprite; break;
			}
			break;

		case Scroll_Items.itemTypes.hat:
			switch (itemImage) {
			case 0: ItemImage.sprite = hatSprite1; break;
			case 1: ItemImage.sprite = hatSprite2; break;
			case 2: ItemImage.sprite = hatSprite3; break;
			}
			switch (r) {
			case Scroll_Items.itemRarities.white: mainBox.sprite = whiteSprite; break;
			case Scroll_Items.itemRarities.green: mainBox.sprite = greenSprite; break;
			case Scroll_Items.itemRarities.blue: mainBox.sprite = blueSprite; break;
			case Scroll_Items.itemRarities.purple: mainBox.sprite = purpleSprite; break;
			case Scroll_Items.itemRarities.yellow: mainBox.sprite = yellowSprite; break;
			case Scroll_Items.itemRarities.red1: mainBox.sprite = redSprite; break;
			case Scroll_Items.itemRarities.red2: mainBox.sprite = redSprite; break;
			}
			break;

		case Scroll_Items.itemTypes.gloves:
			switch (itemImage) {
			case 0: ItemImage.sprite = glovesSprite1; break;
			case 1: ItemImage.sprite = glovesSprite2; break;
			case 2: ItemImage.sprite = glovesSprite3; break;
			}
			switch (r) {
			case Scroll_Items.itemRarities.white: mainBox.sprite = whiteSprite; break;
			case Scroll_Items.itemRarities.green: mainBox.sprite = greenSprite; break;
			case Scroll_Items.itemRarities.blue: mainBox.sprite = blueSprite; break;
			case Scroll_Items.itemRarities.purple: mainBox.sprite = purpleSprite; break;
			case Scroll_Items.itemRarities.yellow: mainBox.sprite = yellowSprite; break;
			case Scroll_Items.itemRarities.red1: mainBox.sprite = redSprite; break;
			case Scroll_Items.itemRarities.red2: mainBox.sprite = redSprite; break;
			}
			break;

		case Scroll_Items.itemTypes.boots:
			switch (itemImage) {
			case 0: ItemImage.sprite = bootsSprite1; break;
			case 1: ItemImage.sprite = bootsSprite2; break;
			case 2: ItemImage.sprite = bootsSprite3; break;
			}
			switch (r) {
			case Scroll_Items.itemRarities.white: mainBox.sprite = whiteSprite; break;
			case Scroll_Items.itemRarities.green: mainBox.sprite = greenSprite; break;
			case Scroll_Items.itemRarities.blue: mainBox.sprite = blueSprite; break;
			case Scroll_Items.itemRarities.purple: mainBox.sprite = purpleSprite; break;
			case Scroll_Items.itemRarities.yellow: mainBox.sprite = yellowSprite; break;
			case Scroll_Items.itemRarities.red1: mainBox.sprite = redSprite; break;
			case Scroll_Items.itemRarities.red2: mainBox.sprite = redSprite; break;
			}
			break;

		// The jacket type uses the chest sprites.
		case Scroll_Items.itemTypes.jacket:
			switch (itemImage) {
			case 0: ItemImage.sprite = chestSprite1; break;
			case 1: ItemImage.sprite = chestSprite2; break;
			case 2: ItemImage.sprite = chestSprite3; break;
			}
			switch (r) {
			case Scroll_Items.itemRarities.white: mainBox.sprite = whiteSprite; break;
			case Scroll_Items.itemRarities.green: mainBox.sprite = greenSprite; break;
			case Scroll_Items.itemRarities.blue: mainBox.sprite = blueSprite; break;
			case Scroll_Items.itemRarities.purple: mainBox.sprite = purpleSprite; break;
			case Scroll_Items.itemRarities.yellow: mainBox.sprite = yellowSprite; break;
			case Scroll_Items.itemRarities.red1: mainBox.sprite = redSprite; break;
			case Scroll_Items.itemRarities.red2: mainBox.sprite = redSprite; break;
			}
			break;

		// The three box types ignore both r and itemImage: jackpot gets a yellow frame, crate a
		// green frame and bonus a white one.
		case Scroll_Items.itemTypes.jackpot:
			ItemImage.sprite = boxSprite;
			mainBox.sprite = yellowSprite;
			break;

		case Scroll_Items.itemTypes.crate:
			ItemImage.sprite = boxSprite;
			mainBox.sprite = greenSprite;
			break;

		case Scroll_Items.itemTypes.bonus:
			ItemImage.sprite = boxSprite;
			mainBox.sprite = whiteSprite;
			break;
		}

	}

}
