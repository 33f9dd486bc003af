/*
 * Keeps the player's equipment: the five worn slots, the five lists of owned items, the crate
 * count and the chosen gender. saveItems copies all of these into currentSave and writes it to
 * ItemData.dat with BinaryFormatter. doItemLoad has to run first, because it sets the save folder,
 * the collect-animation hash, the first-row position and the pool of 50 list rows that the other
 * methods use. A rolled item gets an ID from getItemID and goes into its list through an add
 * method, which re-sorts the list; the createVisual methods then lay out one pooled row per item,
 * 115 units apart. equipItem re-sorts the list, redraws every slot through setEquippedItemVisuals,
 * which pushes each item's getRoll bonus into other controllers, and checks for five-piece red
 * sets that swap the character for a robot and start five-minute free-event timers. Selling works
 * on rows picked one by one, or on all non-equipped, non-red items of a list, and pays
 * averageDirtPerBlock times a fixed value per rarity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Item_Manager : MonoBehaviour
{
    public Animator UIAnimator;
    /// <summary>
    /// Hash of the Animator parameter name "State", filled in by doItemLoad; it stays 0 until then.
    /// </summary>
    public int stateID;

    //Equipped items
    public Scroll_Items.Item equippedHelmet;
    /// <summary>
    /// Together with equippedHelmet above, these five fields hold the worn item for each body part.
    /// An empty slot is an item whose type is none, which doItemLoad creates for a new save. List
    /// rows, sell checks and sortList match slots to list entries by itemID, not by position in the
    /// list.
    /// </summary>
    public Scroll_Items.Item equippedJacket;
    public Scroll_Items.Item equippedBoots;
    public Scroll_Items.Item equippedGloves;
    public Scroll_Items.Item equippedShovel;

    //Equipment buttons
    public Equipment_Button helmetButton;
    /// <summary>
    /// Slot buttons on the equipment screen. setEquippedItemVisuals calls setButtonEmpty on a
    /// button when its slot type is none. Otherwise it calls setButtonVars with the prefix, the
    /// item name, the bonus text and the rarity.
    /// </summary>
    public Equipment_Button jacketButton;
    public Equipment_Button bootsButton;
    public Equipment_Button glovesButton;
    public Equipment_Button shovelButton;

    /// <summary>
    /// Live crate count, shown as "x5" in crateCountText and as "5" in crateCountMain.
    /// currentSave.crateCount only takes this value when saveItems runs, so isCrates, which reads
    /// the saved copy, can lag behind until the next save.
    /// </summary>
    public int currentCrateCount;
    /// <summary>
    /// Rebuilt as path + "/ItemData.dat" at the start of each save, load and delete, so it follows
    /// path, which doItemLoad sets.
    /// </summary>
    string filePath;
    FileInfo saveFile;
    public Text crateCountText;
    public Text startText;

    /// <summary>
    /// Sell-mode state. While sellMode is true, the sell and back buttons use the green and red
    /// sprites and tapping rows builds currentSellList. activateSellMode(false) puts back the
    /// default sprites and texts.
    /// </summary>
    [Header("Sell Items")]
    public bool sellMode;
    public GameObject sellDescriptionText;
    public Sprite defaultButton;
    public Sprite greenButton; public Sprite redButton;
    public Image sellButton; public Image backButton;
    public Text sellButtonText; public Text backButtonText;
    /// <summary>
    /// Dirt worth of one sell-value unit. setAverageDirt sets it to currentGC's block value for
    /// 1000 blocks divided by 1000. It stays 0 until setAverageDirt runs, and until then every sell
    /// price computed from it is 0 too.
    /// </summary>
    double averageDirtPerBlock;

    /// <summary>
    /// Controllers this class reads and drives. They are assigned in the Inspector and used without
    /// null checks, so each one must be set before any method that touches it runs.
    /// </summary>
    [Space(10)]
    [Header("Script Accessors")]
    public Achievement_Controller currentAC;
    public Contract_Controller currentCC;
    public Ground_Generator_Optimised currentGGO;
    public Game_Controller currentGC;
    public Mine_Controller currentMC;
    public Boost_Controller currentBC;
    public Scroll_Items currentSI;
    public Announcement_Panel currentAP;
    public Extras_Manager currentEM;
    public Item_Merger currentItemM;
    public Energy_Controller currentEC;
    public New_UI_Contoller currentNUI;
    public Tutorial_Controller currentTC;
    public Sound currentS;

    /// <summary>
    /// UI Image parts of the male figure on the equipment screen. setEquippedItemVisuals swaps
    /// their sprites and shows them when a slot is filled. maleBaseObj is shown or hidden as a
    /// whole when the gender or robot state changes.
    /// </summary>
    [Space(10)]
    [Header("Male Character Base Images")]
    public GameObject maleBaseObj;
    public Image characterShovel;
    public Image characterChest;
    public Image characterGloves;
    public Image characterBoots;
    public Image characterHat;

    /// <summary>
    /// Female figure for the equipment screen. mainFemaleBase is the body image; it switches
    /// between femaleNoHat and femaleHat depending on whether a helmet is worn.
    /// </summary>
    [Space(10)]
    [Header("Female Character Base Images")]
    public GameObject femaleBaseObject;
    public Image mainFemaleBase;
    public Image characterShovelFemale;
    public Image characterChestFemale;
    public Image characterGlovesFemale;
    public Image characterBootsFemale;
    public Image characterHatFemale;

    /// <summary>
    /// Equip-screen sprites, picked by an item's itemImage: 0 picks sprite1, 1 picks sprite2, and
    /// so on. Armour uses indices 0 to 2 and tools use 0 to 5. Any other index leaves the previous
    /// sprite in place, because the switches have no case for it.
    /// </summary>
    [Space(10)]
    [Header("Male Item Images")]
    //Shovels
    public Sprite shovelSprite1;
    public Sprite shovelSprite2;
    public Sprite shovelSprite3;
    public Sprite shovelSprite4;
    public Sprite shovelSprite5;
    public Sprite shovelSprite6;
    //Hats
    [Space(10)]
    public Sprite hatSprite1;
    public Sprite hatSprite2;
    public Sprite hatSprite3;
    //Gloves
    [Space(10)]
    public Sprite glovesSprite1;
    public Sprite glovesSprite2;
    public Sprite glovesSprite3;
    //Boots
    [Space(10)]
    public Sprite bootsSprite1;
    public Sprite bootsSprite2;
    public Sprite bootsSprite3;
    //Chest
    [Space(10)]
    public Sprite chestSprite1;
    public Sprite chestSprite2;
    public Sprite chestSprite3;

    /// <summary>
    /// Female versions of the same sprites, picked by the same itemImage indices as the male ones.
    /// </summary>
    [Space(10)]
    [Header("Female Item Images")]
    //Shovels
    public Sprite shovelSprite1Female;
    public Sprite shovelSprite2Female;
    public Sprite shovelSprite3Female;
    public Sprite shovelSprite4Female;
    public Sprite shovelSprite5Female;
    public Sprite shovelSprite6Female;
    //Hats
    [Space(10)]
    public Sprite hatSprite1Female;
    public Sprite hatSprite2Female;
    public Sprite hatSprite3Female;
    //Gloves
    [Space(10)]
    public Sprite glovesSprite1Female;
    public Sprite glovesSprite2Female;
    public Sprite glovesSprite3Female;
    //Boots
    [Space(10)]
    public Sprite bootsSprite1Female;
    public Sprite bootsSprite2Female;
    public Sprite bootsSprite3Female;
    //Chest
    [Space(10)]
    public Sprite chestSprite1Female;
    public Sprite chestSprite2Female;
    public Sprite chestSprite3Female;

    /// <summary>
    /// Female body sprites without and with a helmet; they are assigned to mainFemaleBase in every
    /// place that sets up the female figure.
    /// </summary>
    [Space(10)]
    public Sprite femaleNoHat;
    public Sprite femaleHat;

    /// <summary>
    /// SpriteRenderers of the in-game character. Every place in this class that turns one of them
    /// on first checks that Extras_Manager has no active skin. While a skin is worn, equipping only
    /// changes the equip screen and the bonuses.
    /// </summary>
    [Space(10)]
    [Header("Female Main Game")]
    public SpriteRenderer femaleNoHatMain;
    public SpriteRenderer femaleHatMain;
    //Jacket Main
    public SpriteRenderer femaleJacket1Main;
    public SpriteRenderer femaleJacket2Main;
    public SpriteRenderer femaleJacket3Main;
    //Boot Main
    public SpriteRenderer femaleBoots1Main;
    public SpriteRenderer femaleBoots2Main;
    public SpriteRenderer femaleBoots3Main;
    //Hat Main
    public SpriteRenderer femaleHat1Main;
    public SpriteRenderer femaleHat2Main;
    public SpriteRenderer femaleHat3Main;
    //Gloves Main
    public SpriteRenderer femaleGloves1Main;
    public SpriteRenderer femaleGloves2Main;
    public SpriteRenderer femaleGloves3Main;
    //Shovels Main
    public SpriteRenderer femaleShovel1Main;
    public SpriteRenderer femaleShovel2Main;
    public SpriteRenderer femaleShovel3Main;
    public SpriteRenderer femaleShovel4Main;
    public SpriteRenderer femaleShovel5Main;
    public SpriteRenderer femaleShovel6Main;

    /// <summary>
    /// Male in-game renderers; they follow the same rule and are only turned on when no skin is
    /// active.
    /// </summary>
    [Space(10)]
    [Header("Male Main Game")]
    public SpriteRenderer maleMain;
    //Jacket Main
    public SpriteRenderer maleJacket1Main;
    public SpriteRenderer maleJacket2Main;
    public SpriteRenderer maleJacket3Main;
    //Boot Main
    public SpriteRenderer maleBoots1Main;
    public SpriteRenderer maleBoots2Main;
    public SpriteRenderer maleBoots3Main;
    //Hat Main
    public SpriteRenderer maleHat1Main;
    public SpriteRenderer maleHat2Main;
    public SpriteRenderer maleHat3Main;
    //Gloves Main
    public SpriteRenderer maleGloves1Main;
    public SpriteRenderer maleGloves2Main;
    public SpriteRenderer maleGloves3Main;
    //Shovels Main
    public SpriteRenderer maleShovel1Main;
    public SpriteRenderer maleShovel2Main;
    public SpriteRenderer maleShovel3Main;
    public SpriteRenderer maleShovel4Main;
    public SpriteRenderer maleShovel5Main;
    public SpriteRenderer maleShovel6Main;

    /// <summary>
    /// Parents of the in-game character layers. Each reset method disables the SpriteRenderer on
    /// every direct child of one parent, so every direct child needs a SpriteRenderer: GetComponent
    /// would return null for a child without one, and the loop would throw.
    /// </summary>
    [Space(10)]
    [Header("Main Parents")]
    public Transform mainCharacterParent;
    public Transform mainBootsParent;
    public Transform mainGlovesParent;
    public Transform mainJacketParent;
    public Transform mainShovelParent;
    public Transform mainHatParent;

    /// <summary>
    /// Icons on the equipment buttons. setEquippedItemVisuals swaps each to the matching button
    /// sprite below, using the same itemImage index as the figure.
    /// </summary>
    [Space(10)]
    [Header("Button Images")]
    public Image buttonBootsImage;
    public Image buttonGlovesImage;
    public Image buttonJacketImage;
    public Image buttonShovelImage;
    public Image buttonHatImage;

    /// <summary>
    /// Button icon sprites, indexed like the item sprites: itemImage 0 uses the sprite whose name
    /// ends in 1.
    /// </summary>
    [Space(10)]
    //Button Images
    public Sprite boots1Button;
    public Sprite boots2Button;
    public Sprite boots3Button;

    [Space(10)]
    public Sprite gloves1Button;
    public Sprite gloves2Button;
    public Sprite gloves3Button;

    [Space(10)]
    public Sprite jacket1Button;
    public Sprite jacket2Button;
    public Sprite jacket3Button;

    [Space(10)]
    public Sprite hat1Button;
    public Sprite hat2Button;
    public Sprite hat3Button;

    [Space(10)]
    public Sprite shovel1Button;
    public Sprite shovel2Button;
    public Sprite shovel3Button;
    public Sprite shovel4Button;
    public Sprite shovel5Button;
    public Sprite shovel6Button;

    /// <summary>
    /// sellDirt, below, is the price of the rows picked in sell mode. It is recomputed on every add
    /// or remove and paid out by sellSelectedItems. The sprites under the next header are the slot
    /// icons shown in the collect popup.
    /// </summary>
    [Space(10)]
    double sellDirt;
    [Header("Item Collect Animations")]
    public Animator crateAnim;
    /// <summary>
    /// Hash of the "Collect" trigger, set in doItemLoad. setItemCollectedAnimation and
    /// addCrateNobuttonChange fire crateAnim with it.
    /// </summary>
    int crateAnimHash;
    public Text crateAnimText;
    public Image crateImage;
    public Sprite gloveSprite;
    public Sprite hatSprite;
    public Sprite jacketSprite;
    public Sprite shovelSprite;
    public Sprite bootSprite;

    [Space(10)]
    [Header("Robot Skins")]
    public GameObject robotParent;
    public Animator robotAnimator;
    public Image greenRobotImage;
    public Image redRobotImage;
    /// <summary>
    /// Hash of the "Blasting" bool, set in OnEnable. The robot methods set it true, and the no-set
    /// branch of checkForItemSets sets it false.
    /// </summary>
    int robotAnimHash;
    public GameObject maleButton;
    public GameObject femaleButton;
    public SpriteRenderer mainRedRobot;
    public SpriteRenderer mainGreenRobot;
    
    /// <summary>
    /// True while an autoLaserCooldown coroutine is waiting, so later set checks do not start a
    /// second timer beside it.
    /// </summary>
    bool autoLaserOn;
    /// <summary>
    /// The same guard for autoQuarryCooldown.
    /// </summary>
    bool autoQuarryOn;

    [Space(10)]
    [Header("Crate Count Main Screen")]
    public Text crateCountMain;

    /// <summary>
    /// Sell-all flow: sellAll prices a list and shows buttonSellAll; activateSellAll swaps that
    /// button for confirm and cancel; sellAllConfirm or sellAllCancel then ends the flow.
    /// </summary>
    [Space(10)]
    [Header("Sell All Variables")]
    public GameObject buttonSellAllConfirm;
    public GameObject buttonSellAllCancel; public GameObject buttonSellAll; public Text buttonSellAllText;
    /// <summary>
    /// Dirt that sellAllConfirm pays. It comes from the last sellAll call and is not recomputed
    /// when the player confirms.
    /// </summary>
    double sellAllCount;
    /// <summary>
    /// The list sellAll last priced, in sellAll's own numbering: 0 tools, 1 gloves, 2 jackets, 3
    /// helmets, 4 boots. equipItem and the row codes number lists differently, so a value from one
    /// scheme must not be passed where the other is expected.
    /// </summary>
    int currentSelectedList;

    /// <summary>
    /// Set-bonus UI. Each itemInfo object is shown while its slot holds a red1 or red2 item. All
    /// five digging texts receive the same message from checkForItemSets, and so do all five
    /// production texts.
    /// </summary>
    [Space(10)]
    [Header("Set Bonus Tracking")]
    public GameObject productionSetMain;
    public GameObject diggingSetMain;
    public Text productionSetText; public Text diggingSetText; public Text productionSetText1; public Text diggingSetText1; public Text productionSetText2; public Text diggingSetText2;
    public Text productionSetText3; public Text diggingSetText3; public Text productionSetText4; public Text diggingSetText4;
    public GameObject itemInfo1; public  GameObject itemInfo2; public GameObject itemInfo3; public GameObject itemInfo4; public GameObject itemInfo5;

    /// <summary>
    /// Per-slot bonus descriptions opened by showDescription, which numbers the slots 0 tool, 1
    /// gloves, 2 jacket, 3 helmet, 4 boots.
    /// </summary>
    public GameObject diggingDescription1; public GameObject diggingDescription2; public GameObject diggingDescription3; public GameObject diggingDescription4; public GameObject diggingDescription5;
    public GameObject productionDescription1; public GameObject productionDescription2; public GameObject productionDescription3; public GameObject productionDescription4; public GameObject productionDescription5;

    //Save values
    string path;
    /// <summary>
    /// Set to true by deleteItemSave; nothing in this class sets it back to false.
    /// </summary>
    public bool fileDeleted;

    #region LISTS

    [Space(10)]
    [Header("Menu Parents")]
    public GameObject mainButtonsParent;
    public GameObject itemEquipParent;
    /// <summary>
    /// The formatter and stream are fields, but they are recreated on every save or load, and the
    /// stream is closed at the end of the method that opened it.
    /// </summary>
    BinaryFormatter currentBF;
    FileStream currentFS;

    [Space(10)]
    [Header("New Item Text")]
    public Text newItemHelmetText;
    public Text newItemGlovesText;
    public Text newItemBootsText;
    public Text newItemToolText;
    public Text newItemJacketText;

    /// <summary>
    /// Disabled while the sell-all confirm choice is on screen. sellAllConfirm and sellAllCancel
    /// enable it again.
    /// </summary>
    public Button sellButtonDisable;


    /// <summary>
    /// Owned items of each kind. These are the same List objects that saveItems stores in
    /// currentSave. doItemLoad replaces them with the deserialized lists, so any reference taken
    /// before loading points at the old lists.
    /// </summary>
    public List<Scroll_Items.Item> hatList = new List<Scroll_Items.Item>();
    public List<Scroll_Items.Item> gloveList = new List<Scroll_Items.Item>();
    public List<Scroll_Items.Item> bootList = new List<Scroll_Items.Item>();
    public List<Scroll_Items.Item> jacketList = new List<Scroll_Items.Item>();
    public List<Scroll_Items.Item> shovelList = new List<Scroll_Items.Item>();
    #endregion
    /// <summary>
    /// Rows picked in sell mode. addItemToSellList fills it, removeItemFromSellList trims it, and
    /// sellSelectedItems or animateOn empties it.
    /// </summary>
    List<Scroll_Items.Item> currentSellList = new List<Scroll_Items.Item>();
    /// <summary>
    /// Items that the last sellAll found sellable; sellAllConfirm removes exactly these from the
    /// list that sellAll priced.
    /// </summary>
    List<Scroll_Items.Item> removeAllItems = new List<Scroll_Items.Item>();
    /// <summary>
    /// Pool of row objects for the item lists. doItemLoad creates 50 of them, and the createVisual
    /// methods add one whenever the last has been used, so the pool only grows.
    /// </summary>
    public List<Item_Container> UIPoolList = new List<Item_Container>();

#region STRUCTS
    /// <summary>
    /// BinaryFormatter writes this struct whole and matches its fields by name when reading.
    /// Renaming or retyping a field can stop existing ItemData.dat files from loading into it. The
    /// lists are stored in full, so the file grows with every owned item.
    /// </summary>
    [System.Serializable]
    public struct equipmentSaveFile
    {
        //Equipped items
        public Scroll_Items.Item helmet;
        public Scroll_Items.Item jacket;
        public Scroll_Items.Item boots;
        public Scroll_Items.Item gloves;
        public Scroll_Items.Item shovel;
        //Itemlists
        public List<Scroll_Items.Item> helmets;
        public List<Scroll_Items.Item> jackets;
        public List<Scroll_Items.Item> bootsL;
        public List<Scroll_Items.Item> glovesL;
        public List<Scroll_Items.Item> shovels;
        /// <summary>
        /// Crate count as of the last saveItems call.
        /// </summary>
        public int crateCount;
        /// <summary>
        /// 1 selects the female figure; every other value is treated as male.
        /// </summary>
        public int gender;
        /// <summary>
        /// Counter behind getItemID. A new save leaves it at 0, so the first ID handed out is 1.
        /// </summary>
        public long currentItemID;
    }
    #endregion
    /// <summary>
    /// The save snapshot. saveItems copies the live fields into it; gender and currentItemID exist
    /// only here, with no separate live field.
    /// </summary>
    public equipmentSaveFile currentSave;

    /// <summary>
    /// robotAnimHash is valid only once this has run. Robot methods called earlier would set a hash
    /// of 0.
    /// </summary>
    private void OnEnable()
    {
        robotAnimHash = Animator.StringToHash("Blasting");
    }
    /// <summary>
    /// Updates
    /// </summary>
    private void Update()
    {
        //Check if touch is pressed, fix for EvenSystem.current.currentSelectedGameObject returning whatever was pressed last, 
        //Click again to refresh and return null
        if (Input.touchCount > 0)
        {
            // Only the Began phase of the first touch counts, so a finger held down hides a
            // description once rather than every frame.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {

                // An open description popup carries the tag "Item_Description" and is still the
                // selected object. Hiding it on the next touch closes it whatever the player
                // touches.
                if(EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "Item_Description")
                {
                    EventSystem.current.currentSelectedGameObject.SetActive(false);
                }
            }
        }

        // Pressing the A key rolls one item straight into the inventory by the same steps as
        // addCrate, without the tutorial step, the tab glow or the achievement count. The loop
        // runs once, and the save happens once after it.
        if(Input.GetKeyDown(KeyCode.A))
        {
            for (int i = 0; i < 1; i++)
            {
                Scroll_Items.Item newItem;
                Scroll_Items.itemTypes currentType;

                newItem = currentSI.getNewItem();
                currentType = newItem.type;
                switch (currentType)
                {
                    case (Scroll_Items.itemTypes.shovel):
                        newItem.itemID = getItemID();
                        addShovel(newItem);
                        setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Tool", newItem.rarity, newItem.type);
                        break;
                    case (Scroll_Items.itemTypes.hat):
                        newItem.itemID = getItemID();
                        addHat(newItem);
                        setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Helmet", newItem.rarity, newItem.type);
                        break;
                    case (Scroll_Items.itemTypes.boots):
                        newItem.itemID = getItemID();
                        addBoot(newItem);
                        setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Boots", newItem.rarity, newItem.type);
                        break;
                    case (Scroll_Items.itemTypes.gloves):
                        newItem.itemID = getItemID();
                        addGlove(newItem);
                        setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Gloves", newItem.rarity, newItem.type);
                        break;
                    case (Scroll_Items.itemTypes.jacket):
                        newItem.itemID = getItemID();
                        addJacket(newItem);
                        setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Jacket", newItem.rarity, newItem.type);
                        break;
                    default:
                        break;
                }
            }
            saveItems();
        }
    }
    #region MENU FUNCTIONALITY
    
    /// <summary>
    /// Shows what item classes give digging/production bonuses 
    /// </summary>

    public GameObject UIItemPrefab;

    /// <summary>
    /// Opens the digging or production description for the slot given by item: 0 tool, 1 gloves, 2
    /// jacket, 3 helmet, 4 boots. Items of any other rarity open nothing, and any other index does
    /// nothing.
    /// </summary>
    public void showDescription(int item)
    {

        switch (item)
        {
            case 0:
                if (equippedShovel.rarity == Scroll_Items.itemRarities.red1)
                {
                    diggingDescription1.SetActive(true);

                }else if(equippedShovel.rarity == Scroll_Items.itemRarities.red2)
                {
                    productionDescription1.SetActive(true);
                }
                break;
            case 1:
                if (equippedGloves.rarity == Scroll_Items.itemRarities.red1)
                {
                    diggingDescription2.SetActive(true);

                }
                else if (equippedGloves.rarity == Scroll_Items.itemRarities.red2)
                {
                    productionDescription2.SetActive(true);
                }
                break;
            case 2:
                if (equippedJacket.rarity == Scroll_Items.itemRarities.red1)
                {
                    diggingDescription3.SetActive(true);

                }
                else if (equippedJacket.rarity == Scroll_Items.itemRarities.red2)
                {
                    productionDescription3.SetActive(true);
                }
                break;
            case 3:
                if (equippedHelmet.rarity == Scroll_Items.itemRarities.red1)
                {
                    diggingDescription4.SetActive(true);

                }
                else if (equippedHelmet.rarity == Scroll_Items.itemRarities.red2)
                {
                    productionDescription4.SetActive(true);
                }
                break;
            case 4:
                if (equippedBoots.rarity == Scroll_Items.itemRarities.red1)
                {
                    diggingDescription5.SetActive(true);

                }
                else if (equippedBoots.rarity == Scroll_Items.itemRarities.red2)
                {
                    productionDescription5.SetActive(true);
                }
                break;
        }
    }
    #endregion

    #region BASE RESETS
    //Reset visual character representation back to default
    public void resetCharacterBase()
    {
        // The six reset methods each hide one in-game layer by disabling every child renderer
        // under its parent. They turn nothing back on, so a setEquippedItemVisuals call or
        // redoMainNonSkins has to follow to show the right piece again.
        int childCount = mainCharacterParent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            mainCharacterParent.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    //Reset visual character representation back to default
    public void resetGloveBase()
    {
        int childCount = mainGlovesParent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            mainGlovesParent.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    //Reset visual character representation back to default
    public void resetHatBase()
    {
        int childCount = mainHatParent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            mainHatParent.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    //Reset visual character representation back to default
    public void resetBootBase()
    {
        int childCount = mainBootsParent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            mainBootsParent.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    //Reset visual character representation back to default
    public void resetJacketBase()
    {
        int childCount = mainJacketParent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            mainJacketParent.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    //Reset visual character representation back to default
    public void resetShovelBase()
    {
        int childCount = mainShovelParent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            mainShovelParent.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    /// <summary>
    /// Hides every in-game character layer. The robot methods call it when the in-game robot takes
    /// over.
    /// </summary>
    public void disableMainNonSkins()
    {
        resetCharacterBase();
        resetGloveBase();
        resetHatBase();
        resetBootBase();
        resetJacketBase();
        resetShovelBase();
    }

    /// <summary>
    /// Rebuilds the in-game character after disableMainNonSkins: it redraws all five slots, shows
    /// the body for the saved gender if no skin is active, then calls checkForItemSets(false). That
    /// call can switch straight back to a robot if a full red set is still worn.
    /// </summary>
    public void redoMainNonSkins()
    {
        setEquippedItemVisuals(0);
        setEquippedItemVisuals(1);
        setEquippedItemVisuals(2);
        setEquippedItemVisuals(3);
        setEquippedItemVisuals(4);

        // The female body depends on the helmet slot: with no helmet the hatless body is used,
        // otherwise the body drawn for a helmet.
        if(currentSave.gender == 1)
        {
            if (equippedHelmet.type == Scroll_Items.itemTypes.none)
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    femaleNoHatMain.enabled = true;
                }
                mainFemaleBase.sprite = femaleNoHat;
            }
            else
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    femaleHatMain.enabled = true;
                }
                mainFemaleBase.sprite = femaleHat;
            }
            maleBaseObj.SetActive(false);
            femaleBaseObject.SetActive(true);
        }
        else
        {
            if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
            {
                maleMain.enabled = true;
            }
            femaleBaseObject.SetActive(false);
            maleBaseObj.SetActive(true);
        }
        checkForItemSets(false);
    }
    #endregion
    //Save items
    public void saveItems()
    {
        // Copies every live field into currentSave and writes the file. sortList and getItemID
        // also call it, so one addCrate writes the file three times: once in getItemID, once in
        // sortList inside the add method, and once at the end of addCrate.
        filePath = path + "/ItemData.dat";
        currentSave.helmet = equippedHelmet;
        currentSave.jacket = equippedJacket;
        currentSave.boots = equippedBoots;
        currentSave.gloves = equippedGloves;
        currentSave.shovel = equippedShovel;
        // The lists are stored by reference, so currentSave and the live lists are the same
        // objects, and later list changes show up in currentSave without another copy.
        currentSave.helmets = hatList;
        currentSave.jackets = jacketList;
        currentSave.bootsL = bootList;
        currentSave.glovesL = gloveList;
        currentSave.shovels = shovelList;

        currentSave.crateCount = currentCrateCount;

        // A new formatter and stream are made for each write, and the stream is closed right after
        // Serialize.
        currentBF = new BinaryFormatter();
        currentFS = new FileStream(filePath, FileMode.OpenOrCreate);
        currentBF.Serialize(currentFS, currentSave);
        currentFS.Close();
    }

    //Item load
    //Load full file

    public void loadFromAutosave(equipmentSaveFile sf)
    {
        // Replaces the whole save with sf and writes it, creating the file first if it is missing.
        // Only currentSave changes: the equipped fields, lists and crate count keep their values.
        // For sf to take effect in play, doItemLoad has to read the file before the next
        // saveItems, which would otherwise copy the live fields back over it.
        currentSave = sf;
        filePath = path + "/ItemData.dat";

        FileInfo fi = new FileInfo(filePath);
        if (!fi.Exists)
        {
            File.Create(filePath).Close();
        }

        currentBF = new BinaryFormatter();
        currentFS = new FileStream(filePath, FileMode.OpenOrCreate);
        currentBF.Serialize(currentFS, currentSave);
        currentFS.Close();
    }

    /// <summary>
    /// fileDeleted is set whether or not a file was there to delete.
    /// </summary>
    public void deleteItemSave()
    {
        // With the file gone, the next doItemLoad builds a fresh empty save. The live fields in
        // memory are not touched.
        filePath = path + "/ItemData.dat";
        saveFile = new FileInfo(filePath);

        if (saveFile.Exists)
        {
            saveFile.Delete();
        }
        fileDeleted = true;
    }
    //Set Animation out UI text
    void setItemCollectedAnimation(string _text,Scroll_Items.itemRarities _rarity, Scroll_Items.itemTypes _type)
    {
        // Fills the collect popup: the text, the slot icon by type, the text colour by rarity,
        // then the Collect trigger. A type without a case here, such as none, keeps the previous
        // icon.
        crateAnimText.text = _text;

        switch (_type)
        {
            case Scroll_Items.itemTypes.gloves:
                crateImage.sprite = gloveSprite;
                break;
            case Scroll_Items.itemTypes.boots:
                crateImage.sprite = bootSprite;
                break;
            case Scroll_Items.itemTypes.shovel:
                crateImage.sprite = shovelSprite;
                break;
            case Scroll_Items.itemTypes.jacket:
                crateImage.sprite = jacketSprite;
                break;
            case Scroll_Items.itemTypes.hat:
                crateImage.sprite = hatSprite;
                break;
        }


        // White, green and yellow use Unity's built-in colours. Blue, purple and both reds use
        // fixed RGB values with full alpha. Any other rarity keeps the last colour.
        switch (_rarity)
        {
            case Scroll_Items.itemRarities.white:
                crateAnimText.color = Color.white;
                break;
            case Scroll_Items.itemRarities.green:
                crateAnimText.color = Color.green;
                break;
            case Scroll_Items.itemRarities.blue:
                crateAnimText.color = new Color32(53, 180, 255, 255);
                break;
            case Scroll_Items.itemRarities.purple:
                crateAnimText.color = new Color32(255, 0, 227, 255);
                break;
            case Scroll_Items.itemRarities.yellow:
                crateAnimText.color = Color.yellow;
                break;
            // Trace for red1 gloves: the caller builds "You have found  of DiggingGloves".
            // Removing " of Digging" leaves "You have found Gloves", and appending the prefix
            // gives "You have found Gloves of Digging".
            case Scroll_Items.itemRarities.red1:
                crateAnimText.color = new Color32(255, 57, 53, 255);
                // Red rarities put the prefix after the item name, as the item lists do.
                crateAnimText.text = _text.Replace(getPrefix(_rarity), string.Empty) + getPrefix(_rarity);
                break;
            case Scroll_Items.itemRarities.red2:
                crateAnimText.color = new Color32(255, 57, 53, 255);
                // Red rarities put the prefix after the item name, as the item lists do.
                crateAnimText.text = _text.Replace(getPrefix(_rarity), string.Empty) + getPrefix(_rarity);
                break;
            default:
                break;
        }

        // crateAnimHash is set in doItemLoad, so this trigger only reaches "Collect" once loading
        // has run.
        crateAnim.SetTrigger(crateAnimHash);
    }
    #region CRATE
    //Add crate
    public void addCrate(bool highlightTab)
    {
        // Rolls one item, stores it and shows it. The tutorial step and the optional tab glow come
        // first; then the item is typed, given an ID, added and announced; then the save is
        // written and the crate is counted for achievements. The crate count itself is not changed
        // here.
        currentTC.startItemCrateTutorial(false);

        // The glow starts only when highlightTab is true and the crates screen is not already
        // open.
        if (highlightTab)
            if(currentNUI.currentScreen != New_UI_Contoller.activeScreen.crates)
                currentNUI.startCrateGlow();

        Scroll_Items.Item newItem;
        Scroll_Items.itemTypes currentType;

        // An item whose type matches none of the five cases gets no ID and is neither stored nor
        // announced, but the save and the achievement count still happen.
        newItem = currentSI.getNewItem();
        currentType = newItem.type;
        switch (currentType)
        {
            case (Scroll_Items.itemTypes.shovel):
                newItem.itemID = getItemID();
                addShovel(newItem);
                setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Tool", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.hat):
                newItem.itemID = getItemID();
                addHat(newItem);
                setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Helmet", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.boots):
                newItem.itemID = getItemID();
                addBoot(newItem);
                setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Boots", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.gloves):
                newItem.itemID = getItemID();
                addGlove(newItem);
                setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Gloves", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.jacket):
                newItem.itemID = getItemID();
                addJacket(newItem);
                setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Jacket", newItem.rarity,newItem.type);
                break;
            default:
                break;
            }
        // This save covers the final state; the ID and the sort have each written the file
        // already.
        saveItems();
        currentAC.addOverallCrateCount();
    }
    //Add crate without changing tab
    public void addCrateNobuttonChange(bool highlightTab)
    {
        // Same steps as addCrate, then one more Collect trigger after saving. For a matched type
        // crateAnim therefore receives the trigger twice, since setItemCollectedAnimation fires it
        // too.
        currentTC.startItemCrateTutorial(false);

        if (highlightTab)
            if (currentNUI.currentScreen != New_UI_Contoller.activeScreen.crates)
                currentNUI.startCrateGlow();

        Scroll_Items.Item newItem;
        Scroll_Items.itemTypes currentType;

        newItem = currentSI.getNewItem();
        currentType = newItem.type;
        switch (currentType)
        {
            case (Scroll_Items.itemTypes.shovel):
                newItem.itemID = getItemID();
                addShovel(newItem);
                setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Tool", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.hat):
                newItem.itemID = getItemID();
                addHat(newItem);
                setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Helmet", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.boots):
                newItem.itemID = getItemID();
                addBoot(newItem);
                setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Boots", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.gloves):
                newItem.itemID = getItemID();
                addGlove(newItem);
                setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Gloves", newItem.rarity,newItem.type);
                break;
            case (Scroll_Items.itemTypes.jacket):
                newItem.itemID = getItemID();
                addJacket(newItem);
                setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Jacket", newItem.rarity,newItem.type);
                break;
            default:
                break;
        }
        saveItems();
        currentAC.addOverallCrateCount();
        crateAnim.SetTrigger(crateAnimHash);
    }

    /// <summary>
    /// Rolls amount items in a row, with no tutorial or glow step. Each item overwrites the popup
    /// text and fires the trigger, so only the last item's text stays on screen. One save and one
    /// achievement call cover the whole batch. With amount 0 or less nothing is rolled, but the
    /// save runs and amount is still reported.
    /// </summary>
    public void addCrateMultiple(int amount, bool highlightTab)
    {
        for(int i = 0; i < amount; i++)
        {
            Scroll_Items.Item newItem;
            Scroll_Items.itemTypes currentType;

            newItem = currentSI.getNewItem();
            currentType = newItem.type;
            switch (currentType)
            {
                case (Scroll_Items.itemTypes.shovel):
                    newItem.itemID = getItemID();
                    addShovel(newItem);
                    setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Tool", newItem.rarity, newItem.type);
                    break;
                case (Scroll_Items.itemTypes.hat):
                    newItem.itemID = getItemID();
                    addHat(newItem);
                    setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Helmet", newItem.rarity, newItem.type);
                    break;
                case (Scroll_Items.itemTypes.boots):
                    newItem.itemID = getItemID();
                    addBoot(newItem);
                    setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Boots", newItem.rarity, newItem.type);
                    break;
                case (Scroll_Items.itemTypes.gloves):
                    newItem.itemID = getItemID();
                    addGlove(newItem);
                    setItemCollectedAnimation("You have found " + getPrefix(newItem.rarity) + "Gloves", newItem.rarity, newItem.type);
                    break;
                case (Scroll_Items.itemTypes.jacket):
                    newItem.itemID = getItemID();
                    addJacket(newItem);
                    setItemCollectedAnimation("You have found a " + getPrefix(newItem.rarity) + "Jacket", newItem.rarity, newItem.type);
                    break;
                default:
                    break;
            }
        }
        saveItems();
        currentAC.addOverallCrateCountMultiple(amount);
    }
    //Remove crate
    public bool removeCrate()
    {
        // Takes one crate if at least one is left, updates both texts and saves. At 0 it returns
        // false and changes nothing. Example: at 1 the count drops to 0, the texts read "x0" and
        // "0", and it returns true; a second call returns false.
        if (currentCrateCount - 1 >= 0)
        {
            currentCrateCount--;
            crateCountText.text = "x" + currentCrateCount;
            crateCountMain.text = "" + currentCrateCount;
            saveItems();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Takes one crate with no lower-bound check and no save. Callers must make sure a crate is
    /// there and save afterwards.
    /// </summary>
    public void removeCrateNoSave()
    {
        currentCrateCount--;
        crateCountText.text = "x" + currentCrateCount;
        crateCountMain.text = "" + currentCrateCount;
    }
    #endregion
    #region GENDER CHANGE
    //Change Gender
    public void changeGender(int g)
    {
        //Change main base
        currentSave.gender = g;
        // Stores the new gender, clears the in-game body layer and shows the matching base. It
        // then redraws all five slots for that gender, saves, and lets Extras_Manager update its
        // gender images and skin. The other gender's equip-screen object is hidden, not cleared.
        resetCharacterBase();
        if (currentSave.gender == 1)
        {
            if (equippedHelmet.type == Scroll_Items.itemTypes.none)
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    femaleNoHatMain.enabled = true;
                }
                mainFemaleBase.sprite = femaleNoHat;
            }
            else
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    femaleHatMain.enabled = true;
                }
                mainFemaleBase.sprite = femaleHat;
            }
            maleBaseObj.SetActive(false);
            femaleBaseObject.SetActive(true);
        }
        else
        {
            if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
            {
                maleMain.enabled = true;
            }
            femaleBaseObject.SetActive(false);
            maleBaseObj.SetActive(true);
        }
        //Change skin selection
        setEquippedItemVisuals(0);
        setEquippedItemVisuals(1);
        setEquippedItemVisuals(2);
        setEquippedItemVisuals(3);
        setEquippedItemVisuals(4);
        //Change button selections 
        saveItems();
        currentEM.setGenderImages();
        currentEM.setMainSkinGender();
    }
    #endregion
    #region LOAD FUNCTIONALITY
    //To keep checking if crates are available
    public bool isCrates()
    {
        // Reads currentSave.crateCount, the saved copy, so a crate change counts here only once
        // saveItems has run.
        if (currentSave.crateCount > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Startup entry. It finds the save folder, loads or creates ItemData.dat, fills the live
    /// fields, draws the character, builds the row pool and resumes the set timers. Calling it a
    /// second time adds another 50 pooled rows.
    /// </summary>
    public void doItemLoad()
    {
        #region PATH SETUP
        // Through Unity's Android Java bridge, asks the current activity for its internal files
        // folder; getCanonicalPath turns that folder into an absolute path string.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject fileObject = context.Call<AndroidJavaObject>("getFilesDir"))
                {
                    path = fileObject.Call<string>("getCanonicalPath");
                }
            }
        }

        // Just in case it didn't work (no permission, not android, etc),
        // just use the regula persistentDataPath as a fall back for the save path
        if (path == null || path == string.Empty)
        {
            path = Application.persistentDataPath;
        }
        #endregion
        // Has to be set before any collect popup fires; see setItemCollectedAnimation.
        crateAnimHash = Animator.StringToHash("Collect");

        // Every later save, load and delete builds the same file name from path, so path must not
        // change between them.
        filePath = path + "/ItemData.dat";

        saveFile = new FileInfo(filePath);

        //Get the item file, if item file does not exist
        //Item file
        if (!saveFile.Exists)
        {
            // New save: an empty file is created first, then all five slots are set to one shared
            // empty item whose type is none.
            File.Create(filePath).Close();

            Scroll_Items.Item emptyItem = new Scroll_Items.Item();
            emptyItem.type = Scroll_Items.itemTypes.none;

            equippedHelmet = emptyItem;
            equippedJacket = emptyItem;
            equippedBoots = emptyItem;
            equippedGloves = emptyItem;
            equippedShovel = emptyItem;

            currentCrateCount = 0;

            equipmentSaveFile newFile = new equipmentSaveFile();
            newFile.helmet = equippedHelmet;
            newFile.jacket = equippedJacket;
            newFile.boots = equippedBoots;
            newFile.gloves = equippedGloves;
            newFile.shovel = equippedShovel;
            newFile.helmets = hatList;
            newFile.jackets = jacketList;
            newFile.bootsL = bootList;
            newFile.glovesL = gloveList;
            newFile.shovels = shovelList;
            // The new file starts male with no crates. currentItemID is left at its default of 0,
            // so the first getItemID returns 1.
            newFile.gender = 0;
            newFile.crateCount = 0;
            // The body is set up again after the if and else from the new snapshot, so what this
            // block shows is replaced straight away.
            if (currentSave.gender == 1)
            {
                if (equippedHelmet.type == Scroll_Items.itemTypes.none)
                {
                    if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                    {
                        femaleNoHatMain.enabled = true;
                    }
                    mainFemaleBase.sprite = femaleNoHat;
                }
                else
                {
                    if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                    {
                        femaleHatMain.enabled = true;
                    }
                    mainFemaleBase.sprite = femaleHat;
                }
                maleBaseObj.SetActive(false);
                femaleBaseObject.SetActive(true);
            }
            else
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    maleMain.enabled = true;
                }

                femaleBaseObject.SetActive(false);
                maleBaseObj.SetActive(true);
            }

            // The new snapshot is written at once, so the next start finds a readable file and
            // takes the other branch.
            currentSave = newFile;
            startText.text = "Collect crates by tapping on the main screen!";
            currentBF = new BinaryFormatter();
            currentFS = new FileStream(filePath, FileMode.OpenOrCreate);
            currentBF.Serialize(currentFS, currentSave);
            currentFS.Close();
        }
        //If file exists
        else
        {
            // Existing save: the whole struct is read back. The finally block closes the stream
            // even when Deserialize throws, but the exception still leaves doItemLoad.
            saveFile = new FileInfo(filePath);

            currentBF = new BinaryFormatter();
            currentFS = new FileStream(filePath, FileMode.OpenOrCreate);
            try
            {
                currentSave = (equipmentSaveFile)currentBF.Deserialize(currentFS);
            }
            finally
            {
                currentFS.Close();
            }

            // The live fields take the loaded values. The lists become the deserialized List
            // objects, the same ones currentSave holds.
            equippedHelmet = currentSave.helmet;
            equippedJacket = currentSave.jacket;
            equippedBoots = currentSave.boots;
            equippedGloves = currentSave.gloves;
            equippedShovel = currentSave.shovel;
            hatList = currentSave.helmets;
            jacketList = currentSave.jackets;
            bootList = currentSave.bootsL;
            gloveList = currentSave.glovesL;
            shovelList = currentSave.shovels;
            currentCrateCount = currentSave.crateCount;
            crateCountText.text = "x" + currentCrateCount;
            crateCountMain.text = "" + currentCrateCount;

            // The start text depends on the loaded crate count: with none left it prompts
            // collecting, with any left it prompts opening.
            if (currentCrateCount <= 0)
            {
                startText.text = "Collect crates by tapping on the main screen, achieving awards or completing contracts!";
            }
            else
            {
                startText.text = "Tap the button below to unlock your crates!";
            }
        }

        //Visuals

        //Add always existing items
        if (currentSave.gender == 1)
        {
            if (equippedHelmet.type == Scroll_Items.itemTypes.none)
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    femaleNoHatMain.enabled = true;
                }
                mainFemaleBase.sprite = femaleNoHat;
            }
            else
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    femaleHatMain.enabled = true;
                }
                mainFemaleBase.sprite = femaleHat;
            }
            maleBaseObj.SetActive(false);
            femaleBaseObject.SetActive(true);
        }
        else
        {
            if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
            {
                maleMain.enabled = true;
            }
            femaleBaseObject.SetActive(false);
            maleBaseObj.SetActive(true);
        }
        // All five slots are drawn for the loaded gender. This also pushes each equipped item's
        // getRoll bonus into GGO, MC, GC and BC, so those bonuses are in effect from startup.
        setEquippedItemVisuals(0);
        setEquippedItemVisuals(1);
        setEquippedItemVisuals(2);
        setEquippedItemVisuals(3);
        setEquippedItemVisuals(4);

        // With justEquipped false, a full red set goes straight to the robot without the merge
        // animation.
        checkForItemSets(false);
        GameObject _pooledObject = null;

        // 50 rows are made up front, with no parent and inactive. A list longer than that grows
        // the pool one row at a time during the build.
        for (int i = 0; i < 50; i++)
        {
            _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
            UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
            _pooledObject.SetActive(false);
        }

        stateID = Animator.StringToHash("State");
        // Anchored position of the first list row. Row i sits 115 units lower, at y = -68.4 -
        // 115i, so the createVisual methods need this set before they run.
        itemVisualListStartPos = new Vector3(9f, -68.4f, 0);

        // changeCrateImage receives whether the saved crate count is above zero.
        currentSI.changeCrateImage(isCrates());

        // Restarts the free-event timer when a full red1 or red2 set comes back from the save.
        checkLaserSetNoVisualChange();
        checkQuarrySetNoVisualChange();

        // Shows the open-all control only when crates exist and it is not showing already.
        if (currentCrateCount > 0 && !currentSI.openAllActive())
        {
            currentSI.showOpenAll();
        }
    }
    #endregion
    #region EQUIP FUNCTIONALITY
    //Set icon of each equipped item
    void setEquippedItemVisuals(int item)
    {
        // Redraws one slot (0 helmet, 1 jacket, 2 boots, 3 gloves, 4 tool) for the current gender.
        // For a filled slot it builds the button text from getPrefix and getRoll and feeds the
        // roll to the controller that uses it. It hides the other in-game variants through the
        // matching reset method, shows the variant for itemImage if no skin is active, and sets
        // the equip-screen and button sprites.
        if (currentSave.gender == 1)
        {
            switch (item)
            {
                case 0:
                    // In the female branch the helmet also picks the body: hatless with no helmet,
                    // the helmet body otherwise. In both cases the in-game body layer is cleared
                    // first.
                    if (equippedHelmet.type == Scroll_Items.itemTypes.none)
                    {
                        helmetButton.setButtonEmpty("Tap to equip a helmet");
                        characterHatFemale.enabled = false;
                        mainFemaleBase.sprite = femaleNoHat;

                        // Clearing the body layer first leaves only the hatless or helmet body
                        // showing, never both.
                        resetCharacterBase();
                        if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                        {
                            femaleNoHatMain.enabled = true;
                        }
                    }
                    else
                    {
                        resetCharacterBase();
                        if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                        {
                            femaleHatMain.enabled = true;
                        }
                        mainFemaleBase.sprite = femaleHat;
                        // Helmet bonus: getRoll becomes GGO's gnomeDiamondPercentage. Example: a
                        // blue helmet with roll 3 shows "+13% chance of diamond or gnome blocks"
                        // and sets the percentage to 13.
                        helmetButton.setButtonVars(getPrefix(equippedHelmet.rarity), "Helmet", "+" + (getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll)) + "% chance of diamond or gnome blocks", equippedHelmet.rarity);
                        currentGGO.gnomeDiamondPercentage = getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll);
                        resetHatBase();
                        switch (equippedHelmet.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleHat1Main.enabled = true;
                                }
                                characterHatFemale.sprite = hatSprite1Female;
                                buttonHatImage.sprite = hat1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleHat2Main.enabled = true;
                                }
                                characterHatFemale.sprite = hatSprite2Female;
                                buttonHatImage.sprite = hat2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleHat3Main.enabled = true;
                                }
                                characterHatFemale.sprite = hatSprite3Female;
                                buttonHatImage.sprite = hat3Button;
                                break;
                            default:
                                break;
                        }
                        characterHatFemale.enabled = true;

                    }
                    break;
                case 1:
                    if (equippedJacket.type == Scroll_Items.itemTypes.none)
                    {
                        jacketButton.setButtonEmpty("Tap to equip a jacket");
                        characterChestFemale.enabled = false;
                    }
                    else
                    {
                        // The jacket's getRoll goes to recalculateMineTimes as the percentage by
                        // which quarry mining times are reduced.
                        jacketButton.setButtonVars(getPrefix(equippedJacket.rarity), "Jacket", "Quarry mining times reduced by " + (getRoll(equippedJacket.rarity, equippedJacket.itemRoll)) + "%", equippedJacket.rarity);
                        currentMC.recalculateMineTimes(getRoll(equippedJacket.rarity, equippedJacket.itemRoll));
                        resetJacketBase();
                        switch (equippedJacket.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleJacket1Main.enabled = true;
                                }
                                characterChestFemale.sprite = chestSprite1Female;
                                buttonJacketImage.sprite = jacket1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleJacket2Main.enabled = true;
                                }
                                characterChestFemale.sprite = chestSprite2Female;
                                buttonJacketImage.sprite = jacket2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleJacket3Main.enabled = true;
                                }
                                characterChestFemale.sprite = chestSprite3Female;
                                buttonJacketImage.sprite = jacket3Button;
                                break;
                            default:
                                break;
                        }
                        characterChestFemale.enabled = true;

                    }
                    break;
                case 2:
                    if (equippedBoots.type == Scroll_Items.itemTypes.none)
                    {
                        bootsButton.setButtonEmpty("Tap to equip boots");
                        characterBootsFemale.enabled = false;
                    }
                    else
                    {
                        // The boots' getRoll becomes GC's increaseAutoDiggerSpeed.
                        bootsButton.setButtonVars(getPrefix(equippedBoots.rarity), "Boots", "+" + (getRoll(equippedBoots.rarity, equippedBoots.itemRoll)) + "% auto-digger speed", equippedBoots.rarity);
                        currentGC.increaseAutoDiggerSpeed = getRoll(equippedBoots.rarity, equippedBoots.itemRoll);
                        resetBootBase();
                        switch (equippedBoots.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleBoots1Main.enabled = true;
                                }
                                characterBootsFemale.sprite = bootsSprite1Female;
                                buttonBootsImage.sprite = boots1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleBoots2Main.enabled = true;
                                }
                                characterBootsFemale.sprite = bootsSprite2Female;
                                buttonBootsImage.sprite = boots2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleBoots3Main.enabled = true;
                                }
                                characterBootsFemale.sprite = bootsSprite3Female;
                                buttonBootsImage.sprite = boots3Button;
                                break;
                            default:
                                break;
                        }
                        characterBootsFemale.enabled = true;

                    }
                    break;
                case 3:
                    if (equippedGloves.type == Scroll_Items.itemTypes.none)
                    {
                        glovesButton.setButtonEmpty("Tap to equip gloves");
                        characterGlovesFemale.enabled = false;
                    }
                    else
                    {
                        // The gloves' getRoll goes to BC's setNewGeneratorTimes.
                        glovesButton.setButtonVars(getPrefix(equippedGloves.rarity), "Gloves", "+" + (getRoll(equippedGloves.rarity, equippedGloves.itemRoll)) + "% generator boost time", equippedGloves.rarity);
                        currentBC.setNewGeneratorTimes(getRoll(equippedGloves.rarity, equippedGloves.itemRoll));
                        resetGloveBase();
                        switch (equippedGloves.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleGloves1Main.enabled = true;
                                }
                                characterGlovesFemale.sprite = glovesSprite1Female;
                                buttonGlovesImage.sprite = gloves1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleGloves2Main.enabled = true;
                                }
                                characterGlovesFemale.sprite = glovesSprite2Female;
                                buttonGlovesImage.sprite = gloves2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleGloves3Main.enabled = true;
                                }
                                characterGlovesFemale.sprite = glovesSprite3Female;
                                buttonGlovesImage.sprite = gloves3Button;
                                break;
                            default:
                                break;
                        }
                        characterGlovesFemale.enabled = true;
                    }
                    break;
                case 4:
                    if (equippedShovel.type == Scroll_Items.itemTypes.none)
                    {
                        shovelButton.setButtonEmpty("Tap to equip a tool");
                        // An empty tool slot still shows the first tool sprite, on the figure and
                        // in game if no skin is active; only the button is emptied.
                        characterShovelFemale.sprite = shovelSprite1Female;
                        if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                        {
                            femaleShovel1Main.enabled = true;
                        }
                    }
                    else
                    {
                        // The tool's getRoll becomes GC's increasedTappedDirt.
                        shovelButton.setButtonVars(getPrefix(equippedShovel.rarity), "Tool", "+" + (getRoll(equippedShovel.rarity, equippedShovel.itemRoll)) + "% tapped dirt", equippedShovel.rarity);
                        currentGC.increasedTappedDirt = getRoll(equippedShovel.rarity, equippedShovel.itemRoll);
                        resetShovelBase();
                        switch (equippedShovel.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleShovel1Main.enabled = true;
                                }
                                characterShovelFemale.sprite = shovelSprite1Female;
                                buttonShovelImage.sprite = shovel1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleShovel2Main.enabled = true;
                                }
                                characterShovelFemale.sprite = shovelSprite2Female;
                                buttonShovelImage.sprite = shovel2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleShovel3Main.enabled = true;
                                }
                                characterShovelFemale.sprite = shovelSprite3Female;
                                buttonShovelImage.sprite = shovel3Button;
                                break;
                            case 3:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleShovel4Main.enabled = true;
                                }
                                characterShovelFemale.sprite = shovelSprite4Female;
                                buttonShovelImage.sprite = shovel4Button;
                                break;
                            case 4:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleShovel5Main.enabled = true;
                                }
                                characterShovelFemale.sprite = shovelSprite5Female;
                                buttonShovelImage.sprite = shovel5Button;
                                break;
                            case 5:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    femaleShovel6Main.enabled = true;
                                }
                                characterShovelFemale.sprite = shovelSprite6Female;
                                buttonShovelImage.sprite = shovel6Button;
                                break;
                            default:
                                break;
                        }
                        characterShovelFemale.enabled = true;
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Male branch: the same steps with the male sprites and renderers. Here the helmet
            // does not change the body, and an empty helmet only hides the hat image.
            switch (item)
            {
                case 0:
                    if (equippedHelmet.type == Scroll_Items.itemTypes.none)
                    {
                        helmetButton.setButtonEmpty("Tap to equip a helmet");
                        characterHat.enabled = false;
                    }
                    else
                    {
                        helmetButton.setButtonVars(getPrefix(equippedHelmet.rarity), "Helmet", "+" + (getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll)) + "% chance of diamond or gnome blocks", equippedHelmet.rarity);
                        currentGGO.gnomeDiamondPercentage = getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll);
                        resetHatBase();
                        switch (equippedHelmet.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleHat1Main.enabled = true;
                                }
                                characterHat.sprite = hatSprite1;
                                buttonHatImage.sprite = hat1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleHat2Main.enabled = true;
                                }
                                characterHat.sprite = hatSprite2;
                                buttonHatImage.sprite = hat2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleHat3Main.enabled = true;
                                }
                                characterHat.sprite = hatSprite3;
                                buttonHatImage.sprite = hat3Button;
                                break;
                            default:
                                break;
                        }
                        characterHat.enabled = true;

                    }
                    break;
                case 1:
                    if (equippedJacket.type == Scroll_Items.itemTypes.none)
                    {
                        jacketButton.setButtonEmpty("Tap to equip a jacket");
                        characterChest.enabled = false;
                    }
                    else
                    {
                        jacketButton.setButtonVars(getPrefix(equippedJacket.rarity), "Jacket", "Quarry mining times reduced by " + (getRoll(equippedJacket.rarity, equippedJacket.itemRoll)) + "%", equippedJacket.rarity);
                        currentMC.recalculateMineTimes(getRoll(equippedJacket.rarity, equippedJacket.itemRoll));
                        resetJacketBase();
                        switch (equippedJacket.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleJacket1Main.enabled = true;
                                }
                                characterChest.sprite = chestSprite1;
                                buttonJacketImage.sprite = jacket1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleJacket2Main.enabled = true;
                                }
                                characterChest.sprite = chestSprite2;
                                buttonJacketImage.sprite = jacket2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleJacket3Main.enabled = true;
                                }
                                characterChest.sprite = chestSprite3;
                                buttonJacketImage.sprite = jacket3Button;
                                break;
                            default:
                                break;
                        }
                        characterChest.enabled = true;

                    }
                    break;
                case 2:
                    if (equippedBoots.type == Scroll_Items.itemTypes.none)
                    {
                        bootsButton.setButtonEmpty("Tap to equip boots");
                        characterBoots.enabled = false;
                    }
                    else
                    {
                        bootsButton.setButtonVars(getPrefix(equippedBoots.rarity), "Boots", "+" + (getRoll(equippedBoots.rarity, equippedBoots.itemRoll)) + "% auto-digger speed", equippedBoots.rarity);
                        currentGC.increaseAutoDiggerSpeed = getRoll(equippedBoots.rarity, equippedBoots.itemRoll);
                        resetBootBase();
                        switch (equippedBoots.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleBoots1Main.enabled = true;
                                }
                                characterBoots.sprite = bootsSprite1;
                                buttonBootsImage.sprite = boots1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleBoots2Main.enabled = true;
                                }
                                characterBoots.sprite = bootsSprite2;
                                buttonBootsImage.sprite = boots2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleBoots3Main.enabled = true;
                                }
                                characterBoots.sprite = bootsSprite3;
                                buttonBootsImage.sprite = boots3Button;
                                break;
                            default:
                                break;
                        }
                        characterBoots.enabled = true;

                    }
                    break;
                case 3:
                    if (equippedGloves.type == Scroll_Items.itemTypes.none)
                    {
                        glovesButton.setButtonEmpty("Tap to equip gloves");
                        characterGloves.enabled = false;
                    }
                    else
                    {
                        glovesButton.setButtonVars(getPrefix(equippedGloves.rarity), "Gloves", "+" + (getRoll(equippedGloves.rarity, equippedGloves.itemRoll)) + "% generator boost time", equippedGloves.rarity);
                        currentBC.setNewGeneratorTimes(getRoll(equippedGloves.rarity, equippedGloves.itemRoll));
                        resetGloveBase();
                        switch (equippedGloves.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleGloves1Main.enabled = true;
                                }
                                characterGloves.sprite = glovesSprite1;
                                buttonGlovesImage.sprite = gloves1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleGloves2Main.enabled = true;
                                }
                                characterGloves.sprite = glovesSprite2;
                                buttonGlovesImage.sprite = gloves2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleGloves3Main.enabled = true;
                                }
                                characterGloves.sprite = glovesSprite3;
                                buttonGlovesImage.sprite = gloves3Button;
                                break;
                            default:
                                break;
                        }
                        characterGloves.enabled = true;
                    }
                    break;
                case 4:
                    if (equippedShovel.type == Scroll_Items.itemTypes.none)
                    {
                        shovelButton.setButtonEmpty("Tap to equip a tool");
                        // As in the female branch, an empty tool slot keeps the first tool sprite
                        // visible.
                        characterShovel.sprite = shovelSprite1;
                        if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                        {
                            maleShovel1Main.enabled = true;
                        }
                    }
                    else
                    {
                        shovelButton.setButtonVars(getPrefix(equippedShovel.rarity), "Tool", "+" + (getRoll(equippedShovel.rarity, equippedShovel.itemRoll)) + "% tapped dirt", equippedShovel.rarity);
                        currentGC.increasedTappedDirt = getRoll(equippedShovel.rarity, equippedShovel.itemRoll);
                        resetShovelBase();
                        switch (equippedShovel.itemImage)
                        {
                            case 0:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleShovel1Main.enabled = true;
                                }
                                characterShovel.sprite = shovelSprite1;
                                buttonShovelImage.sprite = shovel1Button;
                                break;
                            case 1:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleShovel2Main.enabled = true;
                                }
                                characterShovel.sprite = shovelSprite2;
                                buttonShovelImage.sprite = shovel2Button;
                                break;
                            case 2:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleShovel3Main.enabled = true;
                                }
                                characterShovel.sprite = shovelSprite3;
                                buttonShovelImage.sprite = shovel3Button;
                                break;
                            case 3:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleShovel4Main.enabled = true;
                                }
                                characterShovel.sprite = shovelSprite4;
                                buttonShovelImage.sprite = shovel4Button;
                                break;
                            case 4:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleShovel5Main.enabled = true;
                                }
                                characterShovel.sprite = shovelSprite5;
                                buttonShovelImage.sprite = shovel5Button;
                                break;
                            case 5:
                                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                                {
                                    maleShovel6Main.enabled = true;
                                }
                                characterShovel.sprite = shovelSprite6;
                                buttonShovelImage.sprite = shovel6Button;
                                break;
                            default:
                                break;
                        }
                        characterShovel.enabled = true;
                    }
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Replaces the figure with the green robot on the equip screen and starts the Blasting
    /// animation. With equipOnly false it also shows the in-game green robot, hides the red one and
    /// hides every other in-game layer. checkForItemSets passes true while a skin is active, so the
    /// skin keeps the in-game slot.
    /// </summary>
    public void doGreenRobot(bool equipOnly)
    {
        if (equipOnly)
        {
            femaleBaseObject.SetActive(false);
            maleBaseObj.SetActive(false);

            redRobotImage.enabled = false;
            greenRobotImage.enabled = true;

            robotAnimator.SetBool(robotAnimHash, true);
        }
        else
        {
            femaleBaseObject.SetActive(false);
            maleBaseObj.SetActive(false);

            redRobotImage.enabled = false;
            greenRobotImage.enabled = true;

            robotAnimator.SetBool(robotAnimHash, true);

            mainGreenRobot.enabled = true;
            mainRedRobot.enabled = false;


            disableMainNonSkins();
        }


    }
    //Set animated robot
    public void doRedRobot(bool equipOnly)
    {
        // Red robot counterpart of doGreenRobot, with the same two modes.
        if (equipOnly)
        {
            femaleBaseObject.SetActive(false);
            maleBaseObj.SetActive(false);

            greenRobotImage.enabled = false;
            redRobotImage.enabled = true;

            robotAnimator.SetBool(robotAnimHash, true);
        }
        else
        {
            femaleBaseObject.SetActive(false);
            maleBaseObj.SetActive(false);

            greenRobotImage.enabled = false;
            redRobotImage.enabled = true;

            robotAnimator.SetBool(robotAnimHash, true);

            mainRedRobot.enabled = true;
            mainGreenRobot.enabled = false;

            disableMainNonSkins();
        }
    }

    //Check for item sets
    public void checkForItemSets(bool justEquipped)
    {
        #region DIGGING ITEMS

        // All five slots at red1 form the digging set, which shows the green robot; all five at
        // red2 form the production set, which shows the red one. With justEquipped true the method
        // hands over to Item_Merger's animation and records the colour (0 green, 1 red); with
        // false it shows the robot at once. Either set hides the gender buttons. Afterwards the
        // red pieces are counted for the info texts.
        if (equippedHelmet.rarity == Scroll_Items.itemRarities.red1 &&
            equippedBoots.rarity == Scroll_Items.itemRarities.red1 &&
            equippedGloves.rarity == Scroll_Items.itemRarities.red1 &&
            equippedJacket.rarity == Scroll_Items.itemRarities.red1 &&
            equippedShovel.rarity == Scroll_Items.itemRarities.red1)
        {
            if (justEquipped)
            {
                currentItemM.doAnimation();
                currentItemM.robotColour = 0;
            }
            else
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    doGreenRobot(false);
                }
                else
                {
                    doGreenRobot(true);
                }
            }

            // Every slot's button text and bonus are applied again from getRoll. The two gender
            // branches run the same calls.
            if (currentSave.gender == 1)
            {
                helmetButton.setButtonVars(getPrefix(equippedHelmet.rarity), "Helmet", "+" + (getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll)) + "% chance of diamond or gnome blocks", equippedHelmet.rarity);
                currentGGO.gnomeDiamondPercentage = getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll);
                jacketButton.setButtonVars(getPrefix(equippedJacket.rarity), "Jacket", "Quarry mining times reduced by " + (getRoll(equippedJacket.rarity, equippedJacket.itemRoll)) + "%", equippedJacket.rarity);
                currentMC.recalculateMineTimes(getRoll(equippedJacket.rarity, equippedJacket.itemRoll));
                bootsButton.setButtonVars(getPrefix(equippedBoots.rarity), "Boots", "+" + (getRoll(equippedBoots.rarity, equippedBoots.itemRoll)) + "% auto-digger speed", equippedBoots.rarity);
                currentGC.increaseAutoDiggerSpeed = getRoll(equippedBoots.rarity, equippedBoots.itemRoll);
                glovesButton.setButtonVars(getPrefix(equippedGloves.rarity), "Gloves", "+" + (getRoll(equippedGloves.rarity, equippedGloves.itemRoll)) + "% generator boost time", equippedGloves.rarity);
                currentBC.setNewGeneratorTimes(getRoll(equippedGloves.rarity, equippedGloves.itemRoll));
                shovelButton.setButtonVars(getPrefix(equippedShovel.rarity), "Tool", "+" + (getRoll(equippedShovel.rarity, equippedShovel.itemRoll)) + "% tapped dirt", equippedShovel.rarity);
                currentGC.increasedTappedDirt = getRoll(equippedShovel.rarity, equippedShovel.itemRoll);
            }
            else
            {
                helmetButton.setButtonVars(getPrefix(equippedHelmet.rarity), "Helmet", "+" + (getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll)) + "% chance of diamond or gnome blocks", equippedHelmet.rarity);
                currentGGO.gnomeDiamondPercentage = getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll);
                jacketButton.setButtonVars(getPrefix(equippedJacket.rarity), "Jacket", "Quarry mining times reduced by " + (getRoll(equippedJacket.rarity, equippedJacket.itemRoll)) + "%", equippedJacket.rarity);
                currentMC.recalculateMineTimes(getRoll(equippedJacket.rarity, equippedJacket.itemRoll));
                bootsButton.setButtonVars(getPrefix(equippedBoots.rarity), "Boots", "+" + (getRoll(equippedBoots.rarity, equippedBoots.itemRoll)) + "% auto-digger speed", equippedBoots.rarity);
                currentGC.increaseAutoDiggerSpeed = getRoll(equippedBoots.rarity, equippedBoots.itemRoll);
                glovesButton.setButtonVars(getPrefix(equippedGloves.rarity), "Gloves", "+" + (getRoll(equippedGloves.rarity, equippedGloves.itemRoll)) + "% generator boost time", equippedGloves.rarity);
                currentBC.setNewGeneratorTimes(getRoll(equippedGloves.rarity, equippedGloves.itemRoll));
                shovelButton.setButtonVars(getPrefix(equippedShovel.rarity), "Tool", "+" + (getRoll(equippedShovel.rarity, equippedShovel.itemRoll)) + "% tapped dirt", equippedShovel.rarity);
                currentGC.increasedTappedDirt = getRoll(equippedShovel.rarity, equippedShovel.itemRoll);
            }

            maleButton.SetActive(false);
            femaleButton.SetActive(false);
        }
        #endregion
        #region PRODUCTION ITEMS
        else if (
            equippedHelmet.rarity == Scroll_Items.itemRarities.red2 &&
            equippedBoots.rarity == Scroll_Items.itemRarities.red2 &&
            equippedGloves.rarity == Scroll_Items.itemRarities.red2 &&
            equippedJacket.rarity == Scroll_Items.itemRarities.red2 &&
            equippedShovel.rarity == Scroll_Items.itemRarities.red2)
        {
            if (justEquipped)
            {
                currentItemM.doAnimation();
                currentItemM.robotColour = 1;
            }
            else
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    doRedRobot(false);
                }
                else
                {
                    doRedRobot(true);
                }
            }

            if (currentSave.gender == 1)
            {
                helmetButton.setButtonVars(getPrefix(equippedHelmet.rarity), "Helmet", "+" + (getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll)) + "% chance of diamond or gnome blocks", equippedHelmet.rarity);
                currentGGO.gnomeDiamondPercentage = getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll);
                jacketButton.setButtonVars(getPrefix(equippedJacket.rarity), "Jacket", "Quarry mining times reduced by " + (getRoll(equippedJacket.rarity, equippedJacket.itemRoll)) + "%", equippedJacket.rarity);
                currentMC.recalculateMineTimes(getRoll(equippedJacket.rarity, equippedJacket.itemRoll));
                bootsButton.setButtonVars(getPrefix(equippedBoots.rarity), "Boots", "+" + (getRoll(equippedBoots.rarity, equippedBoots.itemRoll)) + "% auto-digger speed", equippedBoots.rarity);
                currentGC.increaseAutoDiggerSpeed = getRoll(equippedBoots.rarity, equippedBoots.itemRoll);
                glovesButton.setButtonVars(getPrefix(equippedGloves.rarity), "Gloves", "+" + (getRoll(equippedGloves.rarity, equippedGloves.itemRoll)) + "% generator boost time", equippedGloves.rarity);
                currentBC.setNewGeneratorTimes(getRoll(equippedGloves.rarity, equippedGloves.itemRoll));
                shovelButton.setButtonVars(getPrefix(equippedShovel.rarity), "Tool", "+" + (getRoll(equippedShovel.rarity, equippedShovel.itemRoll)) + "% tapped dirt", equippedShovel.rarity);
                currentGC.increasedTappedDirt = getRoll(equippedShovel.rarity, equippedShovel.itemRoll);
            }
            else
            {
                helmetButton.setButtonVars(getPrefix(equippedHelmet.rarity), "Helmet", "+" + (getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll)) + "% chance of diamond or gnome blocks", equippedHelmet.rarity);
                currentGGO.gnomeDiamondPercentage = getRoll(equippedHelmet.rarity, equippedHelmet.itemRoll);
                jacketButton.setButtonVars(getPrefix(equippedJacket.rarity), "Jacket", "Quarry mining times reduced by " + (getRoll(equippedJacket.rarity, equippedJacket.itemRoll)) + "%", equippedJacket.rarity);
                currentMC.recalculateMineTimes(getRoll(equippedJacket.rarity, equippedJacket.itemRoll));
                bootsButton.setButtonVars(getPrefix(equippedBoots.rarity), "Boots", "+" + (getRoll(equippedBoots.rarity, equippedBoots.itemRoll)) + "% auto-digger speed", equippedBoots.rarity);
                currentGC.increaseAutoDiggerSpeed = getRoll(equippedBoots.rarity, equippedBoots.itemRoll);
                glovesButton.setButtonVars(getPrefix(equippedGloves.rarity), "Gloves", "+" + (getRoll(equippedGloves.rarity, equippedGloves.itemRoll)) + "% generator boost time", equippedGloves.rarity);
                currentBC.setNewGeneratorTimes(getRoll(equippedGloves.rarity, equippedGloves.itemRoll));
                shovelButton.setButtonVars(getPrefix(equippedShovel.rarity), "Tool", "+" + (getRoll(equippedShovel.rarity, equippedShovel.itemRoll)) + "% tapped dirt", equippedShovel.rarity);
                currentGC.increasedTappedDirt = getRoll(equippedShovel.rarity, equippedShovel.itemRoll);
            }

            maleButton.SetActive(false);
            femaleButton.SetActive(false);
        }
        #endregion
        #region NO ITEM SETS
        else
        {
            // No full set: the robot images and animation stop, the normal body for the gender
            // comes back, the gender buttons reappear and both in-game robots are hidden. Item
            // sprites are not redrawn here.
            robotAnimator.SetBool(robotAnimHash, false);

            redRobotImage.enabled = false;
            greenRobotImage.enabled = false;

            if (currentSave.gender == 1)
            {
                if (equippedHelmet.type == Scroll_Items.itemTypes.none)
                {
                    if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                    {
                        femaleNoHatMain.enabled = true;
                    }
                    mainFemaleBase.sprite = femaleNoHat;
                }
                else
                {
                    if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                    {
                        femaleHatMain.enabled = true;
                    }
                    
                    mainFemaleBase.sprite = femaleHat;
                }
                maleBaseObj.SetActive(false);
                femaleBaseObject.SetActive(true);
            }
            else
            {
                if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
                {
                    maleMain.enabled = true;
                }
                femaleBaseObject.SetActive(false);
                maleBaseObj.SetActive(true);
            }

            maleButton.SetActive(true);
            femaleButton.SetActive(true);

            mainRedRobot.enabled = false;
            mainGreenRobot.enabled = false;
        }
        #endregion

        // co counts the red2 pieces and da counts the red1 pieces across the five slots. Each slot
        // holding either red also shows its info marker; every other slot hides it.
        int co = 0; int da = 0;

        if(equippedHelmet.rarity == Scroll_Items.itemRarities.red1)
        {
            da += 1;
            if (!itemInfo1.activeSelf)
                itemInfo1.SetActive(true);
        }
        else if(equippedHelmet.rarity == Scroll_Items.itemRarities.red2)
        {
            co += 1;
            if(!itemInfo1.activeSelf)
                itemInfo1.SetActive(true);
        }
        else
        {
            if (itemInfo1.activeSelf)
                itemInfo1.SetActive(false);
        }

        if (equippedBoots.rarity == Scroll_Items.itemRarities.red1)
        {
            da += 1;
            if (!itemInfo2.activeSelf)
                itemInfo2.SetActive(true);
        }
        else if (equippedBoots.rarity == Scroll_Items.itemRarities.red2)
        {
            co += 1;
            if (!itemInfo2.activeSelf)
                itemInfo2.SetActive(true);
        }
        else
        {
            if (itemInfo2.activeSelf)
                itemInfo2.SetActive(false);
        }

        if (equippedGloves.rarity == Scroll_Items.itemRarities.red1)
        {
            da += 1;
            if (!itemInfo3.activeSelf)
                itemInfo3.SetActive(true);
        }
        else if (equippedGloves.rarity == Scroll_Items.itemRarities.red2)
        {
            co += 1;
            if (!itemInfo3.activeSelf)
                itemInfo3.SetActive(true);
        }
        else
        {
            if (itemInfo3.activeSelf)
                itemInfo3.SetActive(false);
        }

        if (equippedJacket.rarity == Scroll_Items.itemRarities.red1)
        {
            da += 1;
            if (!itemInfo4.activeSelf)
                itemInfo4.SetActive(true);
        }
        else if (equippedJacket.rarity == Scroll_Items.itemRarities.red2)
        {
            co += 1;
            if (!itemInfo4.activeSelf)
                itemInfo4.SetActive(true);
        }
        else
        {
            if (itemInfo4.activeSelf)
                itemInfo4.SetActive(false);
        }

        if (equippedShovel.rarity == Scroll_Items.itemRarities.red1)
        {
            da += 1;
            if (!itemInfo5.activeSelf)
                itemInfo5.SetActive(true);
        }
        else if (equippedShovel.rarity == Scroll_Items.itemRarities.red2)
        {
            co += 1;
            if (!itemInfo5.activeSelf)
                itemInfo5.SetActive(true);
        }
        else
        {
            if (itemInfo5.activeSelf)
                itemInfo5.SetActive(false);
        }

         //3 boost reward string
        if(da > 0)
        {
            // Digging text: with all 5 pieces it shows "5/5" and "(Active)" in lime; with fewer it
            // shows the count in red, so 3 pieces give "3/5". With no red1 piece the texts keep
            // their last value.
            if (da == 5)
            {
                string diggingMessageBad = "<Color=yellow>Digging Item Set Bonus <Color=orange>(Requires Laser Event Upgrade)</Color></Color>" + "\n"
                + "<Color=lime>" + 5 + "/" + 5 + "\n" + "(Active)" + "</Color>"
                + "<Color=yellow>" + " Allows the laser drill event to be activated for free every 5mins" + "</Color>";

                diggingSetText.text = diggingMessageBad;
                diggingSetText1.text = diggingMessageBad;
                diggingSetText2.text = diggingMessageBad;
                diggingSetText3.text = diggingMessageBad;
                diggingSetText4.text = diggingMessageBad;
            }
            else
            {
                string diggingMessage = "<Color=yellow>Digging Item Set Bonus <Color=orange>(Requires Laser Event Upgrade)</Color></Color>" + "\n"
                + "<Color=red>" + da + "/" + 5 + "</Color>" + "\n"
                + "<Color=yellow>" + "(" + 5 + "/" + 5 + ")" + " Allows the laser drill event to be activated for free every 5mins" + "</Color>";

                diggingSetText.text = diggingMessage;
                diggingSetText1.text = diggingMessage;
                diggingSetText2.text = diggingMessage;
                diggingSetText3.text = diggingMessage;
                diggingSetText4.text = diggingMessage;
            }
        }
        // Production text, following the same rules with co.
        if (co > 0)
        {
            if (co == 5)
            {
                string productionMessageBad = "<Color=yellow>Production Item Set Bonus <Color=orange>(Requires Quarry Event Upgrade)</Color></Color>" + "\n"
                + "<Color=lime>" + 5 + "/" + 5 + "\n" + "(Active)" + "</Color>"
                + "<Color=yellow>" + " Allows the quarry event to be activated for free every 5mins" + "</Color>";

                productionSetText.text = productionMessageBad;
                productionSetText1.text = productionMessageBad;
                productionSetText2.text = productionMessageBad;
                productionSetText3.text = productionMessageBad;
                productionSetText4.text = productionMessageBad;
            }
            else
            {
                string productionMessage = "<Color=yellow>Production Item Set Bonus <Color=orange>(Requires Quarry Event Upgrade)</Color></Color>" + "\n"
                + "<Color=red>" + co + "/" + 5 + "</Color>" + "\n"
                + "<Color=yellow>" + "(" + 5 +"/" + 5 +")" + " Allows the quarry event to be activated for free every 5mins" + "</Color>";

                productionSetText.text = productionMessage;
                productionSetText1.text = productionMessage;
                productionSetText2.text = productionMessage;
                productionSetText3.text = productionMessage;
                productionSetText4.text = productionMessage;
            }
        }
        
    }

    /// <summary>
    /// Returns whether all five slots are red1, and in that case starts the laser timer unless one
    /// is already waiting. It runs at load, after each equip and at the end of each timer.
    /// </summary>
    bool checkLaserSetNoVisualChange()
    {
        if (equippedHelmet.rarity == Scroll_Items.itemRarities.red1 &&
            equippedBoots.rarity == Scroll_Items.itemRarities.red1 &&
            equippedGloves.rarity == Scroll_Items.itemRarities.red1 &&
            equippedJacket.rarity == Scroll_Items.itemRarities.red1 &&
            equippedShovel.rarity == Scroll_Items.itemRarities.red1)
        {
            if (!autoLaserOn)
                StartCoroutine(autoLaserCooldown());

            return true;
        }
        return false;
    }

    /// <summary>
    /// Quarry counterpart: checks for all five slots at red2 and guards with autoQuarryOn.
    /// </summary>
    bool checkQuarrySetNoVisualChange()
    {
        if (equippedHelmet.rarity == Scroll_Items.itemRarities.red2 &&
           equippedBoots.rarity == Scroll_Items.itemRarities.red2 &&
           equippedGloves.rarity == Scroll_Items.itemRarities.red2 &&
           equippedJacket.rarity == Scroll_Items.itemRarities.red2 &&
           equippedShovel.rarity == Scroll_Items.itemRarities.red2)
        {
            if (!autoQuarryOn)
                StartCoroutine(autoQuarryCooldown());

            return true;
        }
        return false;
    }

    /// <summary>
    /// Waits 300 seconds of Time.deltaTime, which is scaled game time. If the set is still worn, it
    /// fires a free laser when energyTapUpgrades is not 0, the drill upgrade is owned and no free
    /// laser is active; otherwise it starts another wait. If the set is gone, it clears autoLaserOn
    /// so a later equip can start a new timer.
    /// </summary>
    public IEnumerator autoLaserCooldown()
    {
        autoLaserOn = true;

        float timer = 0;

        while(timer < 300f)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        // autoLaserOn is still true here, so this check cannot start a second timer alongside this
        // one.
        if( checkLaserSetNoVisualChange())
        {
            if (currentEC.currentSave.energyTapUpgrades != 0 && currentEC.currentSave.drillUpgrade && !currentEC.freeLaser)
            {
                currentEC.doLaserNoEnergyCost();
            }
            else
            {
                // The requirements are not met: another 300-second wait starts, and autoLaserOn
                // stays true throughout.
                StartCoroutine(autoLaserCooldown());
            }
        }
        else
        {
            autoLaserOn = false;
        }

    }

    /// <summary>
    /// Quarry counterpart of autoLaserCooldown, using quarryUpgrade, freeQuarry and
    /// doQuarryNoEnergyCost.
    /// </summary>
    public IEnumerator autoQuarryCooldown()
    {
        autoQuarryOn = true;

        float timer = 0;

        while (timer < 300f)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        if (checkQuarrySetNoVisualChange())
        {
            if (currentEC.currentSave.energyTapUpgrades != 0 && currentEC.currentSave.quarryUpgrade && !currentEC.freeQuarry)
            {
                currentEC.doQuarryNoEnergyCost();
            }
            else
            {
                StartCoroutine(autoQuarryCooldown());
            }
        }
        else
        {
            autoQuarryOn = false;
        }
    }

    /// <summary>
    /// Applies the equipped jacket's getRoll to the mine times again. getRoll returns 0 for any
    /// rarity outside its seven cases.
    /// </summary>
    public void sendMineTimeRecalculation()
    {
        currentMC.recalculateMineTimes(getRoll(equippedJacket.rarity, equippedJacket.itemRoll));
    }

    /// <summary>
    /// Name part for a rarity. The five lower tiers return a word with a trailing space that goes
    /// before the item name. red1 and red2 return a phrase with a leading space that goes after it.
    /// Any other rarity gives an empty string.
    /// </summary>
    public string getPrefix(Scroll_Items.itemRarities r)
    {
        string p = string.Empty;

        switch (r)
        {
            case (Scroll_Items.itemRarities.white):
                p = "Basic ";
                break;
            case (Scroll_Items.itemRarities.green):
                p = "Worn ";
                break;
            case (Scroll_Items.itemRarities.blue):
                p = "Solid ";
                break;
            case (Scroll_Items.itemRarities.purple):
                p = "Rare ";
                break;
            case (Scroll_Items.itemRarities.yellow):
                p = "Attuned ";
                break;
            case (Scroll_Items.itemRarities.red1):
                p = " of Digging";
                break;
            case (Scroll_Items.itemRarities.red2):
                p = " of Production";
                break;
        }
        return p;
    }
    //Get roll
    public int getRoll(Scroll_Items.itemRarities r, int roll)
    {
        // Bonus percent: the item's base roll plus a step for its rarity, from 0 for white up to
        // 30 for red2. Example: purple with roll 4 gives 19. A rarity with no case gives 0, not
        // the base roll.
        int newRoll = 0;

        switch (r)
        {
            case (Scroll_Items.itemRarities.white):
                newRoll = roll;
                break;
            case (Scroll_Items.itemRarities.green):
                newRoll = roll + 5;
                break;
            case (Scroll_Items.itemRarities.blue):
                newRoll = roll + 10;
                break;
            case (Scroll_Items.itemRarities.purple):
                newRoll = roll + 15;
                break;
            case (Scroll_Items.itemRarities.yellow):
                newRoll = roll + 20;
                break;
            case (Scroll_Items.itemRarities.red1):
                newRoll = roll + 25;
                break;
            case (Scroll_Items.itemRarities.red2):
                newRoll = roll + 30;
                break;
        }

        return newRoll;
    }

    //Equip item from list
    public void equipItem(int item, int list)
    {
        // Equips entry item of list (0 helmet, 1 jacket, 2 boots, 3 gloves, 4 tool), the numbering
        // that rows pass through setButtonID. The list is re-sorted so the new item moves to the
        // top, and all slots are redrawn. Then the screen goes back, or sell mode ends. Sell-all
        // is cancelled, sets are checked with the animation, timers are started and the save is
        // written. item must be a valid index.
        switch (list)
        {

            case 0:
                // Only the helmet case reports to the tutorial.
                currentTC.helmetEquipped();
                equippedHelmet = hatList[item];
                // sortList uses its own numbering, which is why jacket maps to 3, boots to 2 and
                // gloves to 1 in the cases below.
                sortList(0);
                setEquippedItemVisuals(0);
                setEquippedItemVisuals(1);
                setEquippedItemVisuals(2);
                setEquippedItemVisuals(3);
                setEquippedItemVisuals(4);
                animateOn();
                break;
            case 1:
                equippedJacket = jacketList[item];
                sortList(3);
                setEquippedItemVisuals(0);
                setEquippedItemVisuals(1);
                setEquippedItemVisuals(2);
                setEquippedItemVisuals(3);
                setEquippedItemVisuals(4);
                animateOn();
                break;
            case 2:
                equippedBoots = bootList[item];
                sortList(2);
                setEquippedItemVisuals(0);
                setEquippedItemVisuals(1);
                setEquippedItemVisuals(2);
                setEquippedItemVisuals(3);
                setEquippedItemVisuals(4);
                animateOn();
                break;
            case 3:
                equippedGloves = gloveList[item];
                sortList(1);
                setEquippedItemVisuals(0);
                setEquippedItemVisuals(1);
                setEquippedItemVisuals(2);
                setEquippedItemVisuals(3);
                setEquippedItemVisuals(4);
                animateOn();
                break;
            case 4:
                equippedShovel = shovelList[item];
                sortList(4);
                setEquippedItemVisuals(0);
                setEquippedItemVisuals(1);
                setEquippedItemVisuals(2);
                setEquippedItemVisuals(3);
                setEquippedItemVisuals(4);
                animateOn();
                break;
            default:
                break;
        }
        // Clears any pending sell-all confirm, so a later confirm cannot act on a list priced
        // before the equip.
        sellAllCancel();
        // true here lets a newly completed set play Item_Merger's animation instead of switching
        // instantly.
        checkForItemSets(true);
        checkLaserSetNoVisualChange();
        checkQuarrySetNoVisualChange();
        // The save comes last, after sortList has already written the new order.
        saveItems();
    }
    #endregion

    #region ADD ITEMS TO UI LISTS
    /// <summary>
    /// Each add method shows its list's new-item label, appends the item, re-sorts (which saves)
    /// and reports the rarity to achievements. The item needs its ID before it is added, because
    /// sortList places the equipped entry by itemID.
    /// </summary>
    public void addHat(Scroll_Items.Item i)
    {
        newItemHelmetText.enabled = true;

        hatList.Add(i);
        sortList(0);
        currentAC.collectedItem(i.rarity);
    }
    public void addGlove(Scroll_Items.Item i)
    {
        newItemGlovesText.enabled = true;

        gloveList.Add(i);
        sortList(1);
        currentAC.collectedItem(i.rarity);
    }
    public void addBoot(Scroll_Items.Item i)
    {
        newItemBootsText.enabled = true;

        bootList.Add(i);
        sortList(2);
        currentAC.collectedItem(i.rarity);
    }
    public void addJacket(Scroll_Items.Item i)
    {
        newItemJacketText.enabled = true;

        jacketList.Add(i);
        sortList(3);
        currentAC.collectedItem(i.rarity);

    }
    public void addShovel(Scroll_Items.Item i)
    {
        newItemToolText.enabled = true;

        shovelList.Add(i);
        sortList(4);
        currentAC.collectedItem(i.rarity);
    }

    /// <summary>
    /// Adds the dirt that currentGC reports for 100 blocks and announces the amount.
    /// </summary>
    public void addBonus()
    {
        double bonus = currentGC.getBlockValue(100);
        currentGC.addDirt(bonus);
        currentAP.addAnnouncement("+" + currentGC.getDirtAsStringForAnnounce(bonus) + " Dirt");
    }
    /// <summary>
    /// The same as addBonus, but for 1000 * 1000 = 1,000,000 blocks.
    /// </summary>
    public void addJackpot()
    {
        double bonus = currentGC.getBlockValue(1000 * 1000);
        currentGC.addDirt(bonus);
        currentAP.addAnnouncement("+" + currentGC.getDirtAsStringForAnnounce(bonus) + " Dirt");
    }
    #endregion
    #region SORT AND HANDLE ITEM POSITIONING
    //Sort lists
    private int sortItemsByRoll(Scroll_Items.Item i1, Scroll_Items.Item i2)
    {
        // The negated comparison sorts by itemRoll from high to low. List.Sort is not stable, so
        // items with equal rolls can change places.
        return -i1.itemRoll.CompareTo(i2.itemRoll);
    }
    //Sort lists
    public void sortList(int list)
    {
        // Rebuilds one list (0 helmets, 1 gloves, 2 boots, 3 jackets, 4 tools) grouped by rarity
        // in the order red1, red2, yellow, purple, blue, green, white, each group sorted by roll
        // from high to low. It then moves the equipped item to the front and saves. Entries of any
        // other rarity match no group and are not put back.
        int i = 0;
        //Sort the lists by item type
        List<Scroll_Items.Item> redItem = new List<Scroll_Items.Item>();
        List<Scroll_Items.Item> redItem2 = new List<Scroll_Items.Item>();
        List<Scroll_Items.Item> yellowItem = new List<Scroll_Items.Item>();
        List<Scroll_Items.Item> purpleItem = new List<Scroll_Items.Item>();
        List<Scroll_Items.Item> blueItem = new List<Scroll_Items.Item>();
        List<Scroll_Items.Item> greenItem = new List<Scroll_Items.Item>();
        List<Scroll_Items.Item> whiteItem = new List<Scroll_Items.Item>();

        //Sorting by item type
        switch (list)
        {
            //Helmets
            case 0:
                i = 0;

                for(; i < hatList.Count; i++)
                {
                    if(hatList[i].rarity == Scroll_Items.itemRarities.red1) { redItem.Add(hatList[i]);}
                    else if (hatList[i].rarity == Scroll_Items.itemRarities.red2) { redItem2.Add(hatList[i]); }
                    else if (hatList[i].rarity == Scroll_Items.itemRarities.yellow) { yellowItem.Add(hatList[i]);}
                    else if (hatList[i].rarity == Scroll_Items.itemRarities.purple) { purpleItem.Add(hatList[i]);}
                    else if (hatList[i].rarity == Scroll_Items.itemRarities.blue) { blueItem.Add(hatList[i]);}
                    else if (hatList[i].rarity == Scroll_Items.itemRarities.green) { greenItem.Add(hatList[i]);}
                    else if (hatList[i].rarity == Scroll_Items.itemRarities.white) { whiteItem.Add(hatList[i]); }
                }
                redItem.Sort(sortItemsByRoll);
                redItem2.Sort(sortItemsByRoll);
                yellowItem.Sort(sortItemsByRoll);
                purpleItem.Sort(sortItemsByRoll);
                blueItem.Sort(sortItemsByRoll);
                greenItem.Sort(sortItemsByRoll);
                whiteItem.Sort(sortItemsByRoll);
                break;
            //Gloves
            case 1:
                i = 0;

                for (; i < gloveList.Count; i++)
                {
                    if (gloveList[i].rarity == Scroll_Items.itemRarities.red1) {redItem.Add(gloveList[i]);}
                    else if (gloveList[i].rarity == Scroll_Items.itemRarities.red2) { redItem2.Add(gloveList[i]); }
                    else if (gloveList[i].rarity == Scroll_Items.itemRarities.yellow) { yellowItem.Add(gloveList[i]);}
                    else if (gloveList[i].rarity == Scroll_Items.itemRarities.purple) { purpleItem.Add(gloveList[i]);}
                    else if (gloveList[i].rarity == Scroll_Items.itemRarities.blue) { blueItem.Add(gloveList[i]);}
                    else if (gloveList[i].rarity == Scroll_Items.itemRarities.green) { greenItem.Add(gloveList[i]);}
                    else if (gloveList[i].rarity == Scroll_Items.itemRarities.white) { whiteItem.Add(gloveList[i]); }
                }
                redItem.Sort(sortItemsByRoll);
                redItem2.Sort(sortItemsByRoll);
                yellowItem.Sort(sortItemsByRoll);
                purpleItem.Sort(sortItemsByRoll);
                blueItem.Sort(sortItemsByRoll);
                greenItem.Sort(sortItemsByRoll);
                whiteItem.Sort(sortItemsByRoll);
                break;
            //Boot
            case 2:
                i = 0;

                for (; i < bootList.Count; i++)
                {
                    if (bootList[i].rarity == Scroll_Items.itemRarities.red1) { redItem.Add(bootList[i]);}
                    else if (bootList[i].rarity == Scroll_Items.itemRarities.red2) { redItem2.Add(bootList[i]); }
                    else if (bootList[i].rarity == Scroll_Items.itemRarities.yellow) { yellowItem.Add(bootList[i]);}
                    else if (bootList[i].rarity == Scroll_Items.itemRarities.purple) { purpleItem.Add(bootList[i]);}
                    else if (bootList[i].rarity == Scroll_Items.itemRarities.blue) { blueItem.Add(bootList[i]);}
                    else if (bootList[i].rarity == Scroll_Items.itemRarities.green) { greenItem.Add(bootList[i]);}
                    else if (bootList[i].rarity == Scroll_Items.itemRarities.white) { whiteItem.Add(bootList[i]); }
                }
                redItem.Sort(sortItemsByRoll);
                redItem2.Sort(sortItemsByRoll);
                yellowItem.Sort(sortItemsByRoll);
                purpleItem.Sort(sortItemsByRoll);
                blueItem.Sort(sortItemsByRoll);
                greenItem.Sort(sortItemsByRoll);
                whiteItem.Sort(sortItemsByRoll);
                break;
            //Jacket
            case 3:
                i = 0;

                for (; i < jacketList.Count; i++)
                {
                    if (jacketList[i].rarity == Scroll_Items.itemRarities.red1) { redItem.Add(jacketList[i]);}
                    else if (jacketList[i].rarity == Scroll_Items.itemRarities.red2) { redItem2.Add(jacketList[i]); }
                    else if (jacketList[i].rarity == Scroll_Items.itemRarities.yellow) { yellowItem.Add(jacketList[i]);}
                    else if (jacketList[i].rarity == Scroll_Items.itemRarities.purple) { purpleItem.Add(jacketList[i]);}
                    else if (jacketList[i].rarity == Scroll_Items.itemRarities.blue) { blueItem.Add(jacketList[i]);}
                    else if (jacketList[i].rarity == Scroll_Items.itemRarities.green) { greenItem.Add(jacketList[i]);}
                    else if (jacketList[i].rarity == Scroll_Items.itemRarities.white) { whiteItem.Add(jacketList[i]); }
                }
                redItem.Sort(sortItemsByRoll);
                redItem2.Sort(sortItemsByRoll);
                yellowItem.Sort(sortItemsByRoll);
                purpleItem.Sort(sortItemsByRoll);
                blueItem.Sort(sortItemsByRoll);
                greenItem.Sort(sortItemsByRoll);
                whiteItem.Sort(sortItemsByRoll);
                break;
            //Shovel
            case 4:
                i = 0;

                for (; i < shovelList.Count; i++)
                {
                    if (shovelList[i].rarity == Scroll_Items.itemRarities.red1) { redItem.Add(shovelList[i]);}
                    else if (shovelList[i].rarity == Scroll_Items.itemRarities.red2) { redItem2.Add(shovelList[i]);}
                    else if (shovelList[i].rarity == Scroll_Items.itemRarities.yellow) { yellowItem.Add(shovelList[i]);}
                    else if (shovelList[i].rarity == Scroll_Items.itemRarities.purple) { purpleItem.Add(shovelList[i]);}
                    else if (shovelList[i].rarity == Scroll_Items.itemRarities.blue) { blueItem.Add(shovelList[i]);}
                    else if (shovelList[i].rarity == Scroll_Items.itemRarities.green) { greenItem.Add(shovelList[i]);}
                    else if (shovelList[i].rarity == Scroll_Items.itemRarities.white) { whiteItem.Add(shovelList[i]);}
                }
                redItem.Sort(sortItemsByRoll);
                redItem2.Sort(sortItemsByRoll);
                yellowItem.Sort(sortItemsByRoll);
                purpleItem.Sort(sortItemsByRoll);
                blueItem.Sort(sortItemsByRoll);
                greenItem.Sort(sortItemsByRoll);
                whiteItem.Sort(sortItemsByRoll);
                break;
            default:
                break;
        }
        //Take away and recreate list, resorted
        switch (list)
        {
            //Helmets
            case 0:
                // Example: [white 4 (equipped), red1 2, white 9] regroups to [red1 2, white 9,
                // white 4], and the move below gives [white 4, red1 2, white 9].
                hatList.Clear();
                //Rebuild lists
                i = 0;
                for (; i < redItem.Count; i++) { hatList.Add(redItem[i]); }
                i = 0;
                for (; i < redItem2.Count; i++) { hatList.Add(redItem2[i]); }
                i = 0;
                for (; i < yellowItem.Count; i++) { hatList.Add(yellowItem[i]); }
                i = 0;
                for (; i < purpleItem.Count; i++) { hatList.Add(purpleItem[i]); }
                i = 0;
                for (; i < blueItem.Count; i++) { hatList.Add(blueItem[i]); }
                i = 0;
                for (; i < greenItem.Count; i++) { hatList.Add(greenItem[i]); }
                i = 0;
                for (; i < whiteItem.Count; i++) { hatList.Add(whiteItem[i]); }

                print(hatList.Count);
                //Check if equipped item is listed, move it to the top
                i = 0;
                for (; i < hatList.Count; i++)
                {
                    if (hatList[i].itemID == equippedHelmet.itemID)
                    {
                        // Inserting at 0 pushes the found entry to index i + 1, which is why that
                        // index is removed. If no ID matches, as with an empty slot, the sorted
                        // order stays as it is.
                        hatList.Insert(0, hatList[i]);
                        print(hatList.Count);
                        hatList.RemoveAt(i + 1);
                        print(hatList.Count);
                        break;
                    }
                }
                redItem.Clear();
                redItem2.Clear();
                yellowItem.Clear();
                purpleItem.Clear();
                blueItem.Clear();
                greenItem.Clear();
                whiteItem.Clear();
                break;
            //Gloves
            case 1:
                gloveList.Clear();
                //Rebuild lists
                i = 0;
                for (; i < redItem.Count; i++) { gloveList.Add(redItem[i]); }
                i = 0;
                for (; i < redItem2.Count; i++) { gloveList.Add(redItem2[i]); }
                i = 0;
                for (; i < yellowItem.Count; i++) { gloveList.Add(yellowItem[i]); }
                i = 0;
                for (; i < purpleItem.Count; i++) { gloveList.Add(purpleItem[i]); }
                i = 0;
                for (; i < blueItem.Count; i++) { gloveList.Add(blueItem[i]); }
                i = 0;
                for (; i < greenItem.Count; i++) { gloveList.Add(greenItem[i]); }
                i = 0;
                for (; i < whiteItem.Count; i++) { gloveList.Add(whiteItem[i]); }

                //Check if equipped item is listed, move it to the top
                i = 0;
                for (; i < gloveList.Count; i++)
                {
                    if (gloveList[i].itemID == equippedGloves.itemID)
                    {
                        gloveList.Insert(0, gloveList[i]);
                        gloveList.RemoveAt(i + 1);
                        break;
                    }
                }
                redItem.Clear();
                redItem2.Clear();
                yellowItem.Clear();
                purpleItem.Clear();
                blueItem.Clear();
                greenItem.Clear();
                whiteItem.Clear();
                break;
            //Boots
            case 2:
                bootList.Clear();
                //Rebuild list
                i = 0;
                for (; i < redItem.Count; i++) { bootList.Add(redItem[i]); }
                i = 0;
                for (; i < redItem2.Count; i++) { bootList.Add(redItem2[i]); }
                i = 0;
                for (; i < yellowItem.Count; i++) { bootList.Add(yellowItem[i]); }
                i = 0;
                for (; i < purpleItem.Count; i++) { bootList.Add(purpleItem[i]); }
                i = 0;
                for (; i < blueItem.Count; i++) { bootList.Add(blueItem[i]); }
                i = 0;
                for (; i < greenItem.Count; i++) { bootList.Add(greenItem[i]); }
                i = 0;
                for (; i < whiteItem.Count; i++) { bootList.Add(whiteItem[i]); }

                //Check if equipped item is listed, move it to the top
                i = 0;
                for (; i < bootList.Count; i++)
                {
                    if (bootList[i].itemID == equippedBoots.itemID)
                    {
                        bootList.Insert(0, bootList[i]);
                        bootList.RemoveAt(i + 1);
                        break;
                    }
                }
                redItem.Clear();
                redItem2.Clear();
                yellowItem.Clear();
                purpleItem.Clear();
                blueItem.Clear();
                greenItem.Clear();
                whiteItem.Clear();
                break;
            //Jacket
            case 3:
                jacketList.Clear();
                //Rebuild list
                i = 0;
                for (; i < redItem.Count; i++) { jacketList.Add(redItem[i]); }
                i = 0;
                for (; i < redItem2.Count; i++) { jacketList.Add(redItem2[i]); }
                i = 0;
                for (; i < yellowItem.Count; i++) { jacketList.Add(yellowItem[i]); }
                i = 0;
                for (; i < purpleItem.Count; i++) { jacketList.Add(purpleItem[i]); }
                i = 0;
                for (; i < blueItem.Count; i++) { jacketList.Add(blueItem[i]); }
                i = 0;
                for (; i < greenItem.Count; i++) { jacketList.Add(greenItem[i]); }
                i = 0;
                for (; i < whiteItem.Count; i++) { jacketList.Add(whiteItem[i]); }

                //Check if equipped item is listed, move it to the top
                i = 0;
                for (; i < jacketList.Count; i++)
                {
                    if (jacketList[i].itemID == equippedJacket.itemID)
                    {
                        jacketList.Insert(0, jacketList[i]);
                        jacketList.RemoveAt(i + 1);
                        break;
                    }
                }
                redItem.Clear();
                redItem2.Clear();
                yellowItem.Clear();
                purpleItem.Clear();
                blueItem.Clear();
                greenItem.Clear();
                whiteItem.Clear();
                break;
            //Shovel
            case 4:
                shovelList.Clear();
                //Rebuild list
                i = 0;
                for (; i < redItem.Count; i++) { shovelList.Add(redItem[i]); }
                i = 0;
                for (; i < redItem2.Count; i++) { shovelList.Add(redItem2[i]); }
                i = 0;
                for (; i < yellowItem.Count; i++) { shovelList.Add(yellowItem[i]); }
                i = 0;
                for (; i < purpleItem.Count; i++) { shovelList.Add(purpleItem[i]); }
                i = 0;
                for (; i < blueItem.Count; i++) { shovelList.Add(blueItem[i]); }
                i = 0;
                for (; i < greenItem.Count; i++) { shovelList.Add(greenItem[i]); }
                i = 0;
                for (; i < whiteItem.Count; i++) { shovelList.Add(whiteItem[i]); }
                //Check if equipped item is listed, move it to the top
                i = 0;
                for (; i < shovelList.Count; i++)
                {
                    if (shovelList[i].itemID == equippedShovel.itemID)
                    {
                        shovelList.Insert(0, shovelList[i]);
                        shovelList.RemoveAt(i + 1);
                        break;
                    }
                }
                redItem.Clear();
                redItem2.Clear();
                yellowItem.Clear();
                purpleItem.Clear();
                blueItem.Clear();
                greenItem.Clear();
                whiteItem.Clear();
                break;
            default:
                break;
        }

        //Save
        saveItems();
    }

    //Animate screens
    public void animateOff()
    {
        // Swaps the main buttons for the item list panel.
        mainButtonsParent.SetActive(false);
        itemEquipParent.SetActive(true);
    }

    public void animateOn()
    {
        // Back action. In sell mode it only leaves sell mode, drops the picks and prices sell-all
        // again for the current list, keeping the list panel open. Otherwise it returns to the
        // main buttons.
        if (sellMode)
        {
            activateSellMode(false);
            currentSellList.Clear();
            sellAll(currentSelectedList);
        }
        else
        {
            mainButtonsParent.SetActive(true);
            itemEquipParent.SetActive(false);
        }
    }

    void resetPoolList()
    {
        // Detaches each used row, moves it to the origin, resets its IDs to 0, 0, hides it, and
        // rewinds currentPoolPos. Rows are always taken from index 0 upward, so the first row
        // without a parent marks the end of the used rows and ends the loop.
        for(int i = 0; i < UIPoolList.Count; i++)
        {
            if (UIPoolList[i].transform.parent != null)
            {
                UIPoolList[i].GetComponent<RectTransform>().SetParent(null, false);
                UIPoolList[i].transform.position = Vector3.zero;
                UIPoolList[i].setButtonID(0, 0);
                UIPoolList[i].gameObject.SetActive(false);
            }
            else
            {
                break;
            }
        }
        currentPoolPos = 0;
    }
    /// <summary>
    /// Next free pool index while a list is being built.
    /// </summary>
    int currentPoolPos;
    /// <summary>
    /// Position of the first row; doItemLoad sets it.
    /// </summary>
    Vector3 itemVisualListStartPos;

    /// <summary>
    /// Scroll content the rows are parented to; each build sets its height to fit the rows.
    /// </summary>
    public RectTransform currentContent;
    //UI INTERACTABLE ITEMS
    //Create visual shovel item list
    public void createVisualShovelItemList()
    {
        // Marks tools as seen, clears the old rows and opens the list panel. It sizes the content,
        // then places one pooled row per tool with its equipped highlight and list code 4. Finally
        // it prices sell-all with sellAll's tool code 0 and sets the equip menu as current.
        newItemToolText.enabled = false;
        resetPoolList();

        animateOff();
        // Height is 115 per row plus 15, so 3 tools give 360.
        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * shovelList.Count) + 15);

        for (int i = 0; i < shovelList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            // With worldPositionStays false the row keeps its local layout values under the new
            // parent instead of its world position.
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(shovelList[i].type, shovelList[i].rarity, shovelList[i].itemRoll, shovelList[i].itemImage, compareItems(equippedShovel, shovelList[i]));
            // Row i sits at y = -68.4 - 115i; row 2 is at -298.4.
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            // The code given to setButtonID uses equipItem's numbering, where the tool is 4;
            // equipItem and the sell methods later read it back.
            UIPoolList[currentPoolPos].setButtonID(i, 4);

            currentPoolPos++;
            // Once the last row has been used, a new one is added, so currentPoolPos is always a
            // valid index for the next row.
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        // sellAll numbers tools as 0, unlike the row code 4 above.
        sellAll(0);
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
    }

    //Hat list
    public void createVisualHatItemList()
    {
        // Helmet list: the same steps, with row code 0 and sellAll code 3.
        newItemHelmetText.enabled = false;
        resetPoolList();

        animateOff();
        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * hatList.Count) + 15);

        for (int i = 0; i < hatList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(hatList[i].type, hatList[i].rarity, hatList[i].itemRoll, hatList[i].itemImage, compareItems(equippedHelmet, hatList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 0);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(3);
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
    }

    //Create visual glove item list
    public void createVisualGloveItemList()
    {
        // Glove list: row code 3, sellAll code 1.
        newItemGlovesText.enabled = false;
        resetPoolList();

        animateOff();
        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * gloveList.Count) + 15);

        for (int i = 0; i < gloveList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(gloveList[i].type, gloveList[i].rarity, gloveList[i].itemRoll, gloveList[i].itemImage, compareItems(equippedGloves, gloveList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 3);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(1);
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
    }
    //Create visual boot item list
    public void createVisualBootItemList()
    {
        // Boot list: row code 2, sellAll code 4.
        newItemBootsText.enabled = false;
        resetPoolList();

        animateOff();
        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * bootList.Count) + 15);

        for (int i = 0; i < bootList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(bootList[i].type, bootList[i].rarity, bootList[i].itemRoll, bootList[i].itemImage, compareItems(equippedBoots, bootList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 2);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(4);
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
    }
    //Create visual jacket item list
    public void createVisualJacketItemList()
    {
        // Jacket list: row code 1, sellAll code 2.
        newItemJacketText.enabled = false;
        resetPoolList();

        animateOff();
        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * jacketList.Count) + 15);

        for (int i = 0; i < jacketList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(jacketList[i].type, jacketList[i].rarity, jacketList[i].itemRoll, jacketList[i].itemImage, compareItems(equippedJacket, jacketList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 1);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(2);
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
    }
    #region NON TAKEN OUT
    //Create visual shovel item list
    public void createVisualShovelItemListNoMovement()
    {
        // The same rebuild without opening the panel or changing the menu. sellAllConfirm and
        // sellSelectedItems use it when the list is already on screen.
        newItemToolText.enabled = false;
        resetPoolList();

        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * shovelList.Count) + 15);

        for (int i = 0; i < shovelList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(shovelList[i].type, shovelList[i].rarity, shovelList[i].itemRoll, shovelList[i].itemImage, compareItems(equippedShovel, shovelList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 4);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(0);
    }

    //Hat list
    public void createVisualHatItemListNoMovement()
    {
        newItemHelmetText.enabled = false;
        resetPoolList();

        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * hatList.Count) + 15);

        for (int i = 0; i < hatList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(hatList[i].type, hatList[i].rarity, hatList[i].itemRoll, hatList[i].itemImage, compareItems(equippedHelmet, hatList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 0);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(3);
    }

    //Create visual glove item list
    public void createVisualGloveItemListNoMovement()
    {
        newItemGlovesText.enabled = false;
        resetPoolList();

        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * gloveList.Count) + 15);

        for (int i = 0; i < gloveList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(gloveList[i].type, gloveList[i].rarity, gloveList[i].itemRoll, gloveList[i].itemImage, compareItems(equippedGloves, gloveList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 3);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(1);
    }
    //Create visual boot item list
    public void createVisualBootItemListNoMovement()
    {
        newItemBootsText.enabled = false;
        resetPoolList();

        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * bootList.Count) + 15);

        for (int i = 0; i < bootList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(bootList[i].type, bootList[i].rarity, bootList[i].itemRoll, bootList[i].itemImage, compareItems(equippedBoots, bootList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 2);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(4);
    }
    //Create visual jacket item list
    public void createVisualJacketItemListNoMovement()
    {
        newItemJacketText.enabled = false;
        resetPoolList();

        currentContent.sizeDelta = new Vector2(currentContent.sizeDelta.x, (115 * jacketList.Count) + 15);

        for (int i = 0; i < jacketList.Count; i++)
        {
            UIPoolList[currentPoolPos].gameObject.SetActive(true);
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().SetParent(currentContent, false);
            UIPoolList[currentPoolPos].setUIText(jacketList[i].type, jacketList[i].rarity, jacketList[i].itemRoll, jacketList[i].itemImage, compareItems(equippedJacket, jacketList[i]));
            UIPoolList[currentPoolPos].GetComponent<RectTransform>().anchoredPosition = new Vector3(itemVisualListStartPos.x, itemVisualListStartPos.y - (i * 115));

            UIPoolList[currentPoolPos].setButtonID(i, 1);

            currentPoolPos++;
            if (currentPoolPos > UIPoolList.Count - 1)
            {
                GameObject _pooledObject = Instantiate(UIItemPrefab, Vector3.zero, Quaternion.identity);
                UIPoolList.Add(_pooledObject.GetComponent<Item_Container>());
                _pooledObject.SetActive(false);
            }
        }
        sellAll(2);
    }
    #endregion 
    /// <summary>
    /// True when the itemIDs match; the rows use it to highlight the equipped entry.
    /// </summary>
    public bool compareItems(Scroll_Items.Item item1, Scroll_Items.Item item2)
    {
        if (item1.itemID == item2.itemID)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion 
    #region SELL ITEMS
    public void setAverageDirt()
    {
        // Samples 1000 blocks to get the average worth of one unit. Example: 50,000 for 1000
        // blocks gives 50, so a green item, worth 250 units, sells for 12,500 dirt.
        averageDirtPerBlock = (currentGC.getBlockValue(1000) / 1000d);
    }
    public void sellAll(int l)
    {
        // Prices selling every non-equipped, non-red item of list l (0 tools, 1 gloves, 2 jackets,
        // 3 helmets, 4 boots), records those items in removeAllItems, and shows the button with
        // the price. A price of 0 hides the button. Example: two green gloves and one white give
        // 600 units, which is 30,000 dirt at 50 per unit.
        int i = 0;
        Scroll_Items.Item currentItem = new Scroll_Items.Item();
        int count = 0;
        string listType = string.Empty;
        // Stored so that sellAllConfirm and later refreshes act on the same list.
        currentSelectedList = l;

        removeAllItems.Clear();
        //Sell off all items of same type that aren't equipped.
        switch (currentSelectedList)
        {
            //Tool
            case 0:
                i = 0;
                for (; i < shovelList.Count; i++)
                {
                    currentItem = shovelList[i];
                    // Red items are never included in sell-all; they can only be sold one by one
                    // in sell mode.
                    if (currentItem.itemID != equippedShovel.itemID && currentItem.rarity != Scroll_Items.itemRarities.red1 && currentItem.rarity != Scroll_Items.itemRarities.red2)
                    {
                        removeAllItems.Add(currentItem);
                        switch (currentItem.rarity)
                        {
                            case Scroll_Items.itemRarities.white:
                                count += 100;
                                break;
                            case Scroll_Items.itemRarities.green:
                                count += 250;
                                break;
                            case Scroll_Items.itemRarities.blue:
                                count += 500;
                                break;
                            case Scroll_Items.itemRarities.purple:
                                count += 800;
                                break;
                            case Scroll_Items.itemRarities.yellow:
                                count += 1100;
                                break;
                            default:
                                break;
                        }
                    }
                }
                listType = "tools";
                break;
            //Gloves
            case 1:
                i = 0;
                for (; i < gloveList.Count; i++)
                {
                    currentItem = gloveList[i];
                    if (currentItem.itemID != equippedGloves.itemID && currentItem.rarity != Scroll_Items.itemRarities.red1 && currentItem.rarity != Scroll_Items.itemRarities.red2)
                    {
                        removeAllItems.Add(currentItem);
                        switch (currentItem.rarity)
                        {
                            case Scroll_Items.itemRarities.white:
                                count += 100;
                                break;
                            case Scroll_Items.itemRarities.green:
                                count += 250;
                                break;
                            case Scroll_Items.itemRarities.blue:
                                count += 500;
                                break;
                            case Scroll_Items.itemRarities.purple:
                                count += 800;
                                break;
                            case Scroll_Items.itemRarities.yellow:
                                count += 1100;
                                break;
                            default:
                                break;
                        }
                    }
                }
                listType = "gloves";
                break;
            //Jacket
            case 2:
                i = 0;
                for (; i < jacketList.Count; i++)
                {
                    currentItem = jacketList[i];
                    if (currentItem.itemID != equippedJacket.itemID && currentItem.rarity != Scroll_Items.itemRarities.red1 && currentItem.rarity != Scroll_Items.itemRarities.red2)
                    {
                        removeAllItems.Add(currentItem);
                        switch (currentItem.rarity)
                        {
                            case Scroll_Items.itemRarities.white:
                                count += 100;
                                break;
                            case Scroll_Items.itemRarities.green:
                                count += 250;
                                break;
                            case Scroll_Items.itemRarities.blue:
                                count += 500;
                                break;
                            case Scroll_Items.itemRarities.purple:
                                count += 800;
                                break;
                            case Scroll_Items.itemRarities.yellow:
                                count += 1100;
                                break;
                            default:
                                break;
                        }
                    }
                }
                listType = "jackets";
                break;
            //Helmets
            case 3:
                i = 0;
                for (; i < hatList.Count; i++)
                {
                    currentItem = hatList[i];
                    if (currentItem.itemID != equippedHelmet.itemID && currentItem.rarity != Scroll_Items.itemRarities.red1 && currentItem.rarity != Scroll_Items.itemRarities.red2)
                    {
                        removeAllItems.Add(currentItem);
                        switch (currentItem.rarity)
                        {
                            case Scroll_Items.itemRarities.white:
                                count += 100;
                                break;
                            case Scroll_Items.itemRarities.green:
                                count += 250;
                                break;
                            case Scroll_Items.itemRarities.blue:
                                count += 500;
                                break;
                            case Scroll_Items.itemRarities.purple:
                                count += 800;
                                break;
                            case Scroll_Items.itemRarities.yellow:
                                count += 1100;
                                break;
                            default:
                                break;
                        }
                    }
                }
                listType = "helmets";
                break;
            //Boots
            case 4:
                i = 0;
                for (; i < bootList.Count; i++)
                {
                    currentItem = bootList[i];
                    if (currentItem.itemID != equippedBoots.itemID && currentItem.rarity != Scroll_Items.itemRarities.red1 && currentItem.rarity != Scroll_Items.itemRarities.red2)
                    {
                        removeAllItems.Add(currentItem);
                        switch (currentItem.rarity)
                        {
                            case Scroll_Items.itemRarities.white:
                                count += 100;
                                break;
                            case Scroll_Items.itemRarities.green:
                                count += 250;
                                break;
                            case Scroll_Items.itemRarities.blue:
                                count += 500;
                                break;
                            case Scroll_Items.itemRarities.purple:
                                count += 800;
                                break;
                            case Scroll_Items.itemRarities.yellow:
                                count += 1100;
                                break;
                            default:
                                break;
                        }
                    }
                }
                listType = "boots";
                break;
            default:
                break;
        }

        // averageDirtPerBlock times the units. No sellable items, or an average that was never
        // set, gives 0 and hides the button.
        sellAllCount = averageDirtPerBlock * count;
        //If active button selection
        if (sellAllCount > 0)
        {
            buttonSellAll.SetActive(true);
            buttonSellAllText.text = "Sell all non-equipped " + listType + " for " + currentGC.getDirtAsStringForAnnounce(sellAllCount) + " dirt";
        }
        else
        {
            buttonSellAll.SetActive(false);
        }
    }

    public void activateSellAll()
    {
        // First step of sell-all: hides the offer, shows confirm and cancel, and disables
        // sellButtonDisable so sell mode cannot start meanwhile. It also sets the menu state.
        sellButtonDisable.enabled = false;
        currentS.playTutorialArrow();
        buttonSellAll.SetActive(false);
        buttonSellAllCancel.SetActive(true);
        buttonSellAllConfirm.SetActive(true);
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsSellAll;
    }

    public void sellAllConfirm()
    {
        // Pays the price from the last sellAll and removes those items from the list sellAll
        // priced. It then redraws that list in place, saves and restores the buttons. The redraw
        // calls sellAll again, so the offer updates or hides at once.
        currentGC.addDirt(sellAllCount);
        currentAP.addAnnouncement("Items sold!");
        int i = 0;
        //Remove all items of same type that aren't equipped.
        switch (currentSelectedList)
        {
            //Tool
            case 0:
                // Remove drops the first matching entry for each recorded item.
                for(i = 0; i < removeAllItems.Count; i++)
                {
                    shovelList.Remove(removeAllItems[i]);
                }
                createVisualShovelItemListNoMovement();
                break;
            //Gloves
            case 1:
                for (i = 0; i < removeAllItems.Count; i++)
                {
                    gloveList.Remove(removeAllItems[i]);
                }
                createVisualGloveItemListNoMovement();
                break;
            //Jacket
            case 2:
                for (i = 0; i < removeAllItems.Count; i++)
                {
                    jacketList.Remove(removeAllItems[i]);
                }
                createVisualJacketItemListNoMovement();
                break;
            //Helmets
            case 3:
                for (i = 0; i < removeAllItems.Count; i++)
                {
                    hatList.Remove(removeAllItems[i]);
                }
                createVisualHatItemListNoMovement();
                break;
            //Boots
            case 4:
                for (i = 0; i < removeAllItems.Count; i++)
                {
                    bootList.Remove(removeAllItems[i]);
                }
                createVisualBootItemListNoMovement();
                break;
            default:
                break;
        }
        // The lists are saved here, while the dirt paid above is held by currentGC and not by this
        // file.
        saveItems();
        buttonSellAllCancel.SetActive(false);
        buttonSellAllConfirm.SetActive(false);
        currentS.playLandOnItem();
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
        sellButtonDisable.enabled = true;
    }

    public void sellAllCancel()
    {
        // Returns to the offer without selling. removeAllItems is kept until the next sellAll
        // rebuilds it.
        currentS.playTutorialArrow();
        buttonSellAll.SetActive(true);
        buttonSellAllCancel.SetActive(false);
        buttonSellAllConfirm.SetActive(false);
        currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
        sellButtonDisable.enabled = true;
    }

    public void activateSellMode(bool activate)
    {
        //Choose mode
        if (activate)
        {
            // A call with true enters sell mode the first time; a second call with true while in
            // sell mode sells the picks. A call with false leaves sell mode and clears every row
            // highlight, but leaves currentSellList as it is; callers such as animateOn empty it.
            if (!sellMode)
            {
                buttonSellAll.SetActive(false);
                currentS.playTutorialArrow();
                sellDescriptionText.SetActive(true);
                sellMode = true;
                sellButton.sprite = greenButton;
                backButton.sprite = redButton;
                sellButtonText.text = "Sell\n" + 0 + " Dirt";
                backButtonText.text = "Cancel";
                currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsSell;
            }
            else
            {
                // The list code is read from the first pooled row, so at least one row must be on
                // screen. The code comes from setButtonID and so uses equipItem's numbering, which
                // sellSelectedItems expects.
                sellSelectedItems(UIPoolList[0].buttonList);
            }
        }
        //Back out
        else
        {
            // Leaving sell mode brings the sell-all offer back.
            buttonSellAll.SetActive(true);
            sellMode = false;
            //Reset everything to defaults
            sellDescriptionText.SetActive(false);
            sellButton.sprite = defaultButton;
            backButton.sprite = defaultButton;
            sellButtonText.text = "Sell Mode";
            backButtonText.text = "Back";

            int thisCount = UIPoolList.Count;
            for(int i = 0; i < thisCount; i++)
            {
                UIPoolList[i].setHighlightInactive();
            }
            currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
        }
    }

    public bool addItemToSellList(int item, int list)
    {
        // Adds row item of list (equipItem numbering) unless it is the equipped one, then prices
        // the whole selection: white 100, green 250, blue 500, purple 800, yellow 1100, either red
        // 2000 units, times averageDirtPerBlock. Returns true when the item was added. For the
        // equipped item it announces the refusal and returns false.
        bool equippedItemCheck = false;
        switch (list)
        {
            case 0:
                if (hatList[item].itemID != equippedHelmet.itemID)
                {
                    currentSellList.Add(hatList[item]);
                }
                else
                {
                    equippedItemCheck = true;
                }
                break;
            case 1:
                if (jacketList[item].itemID != equippedJacket.itemID)
                {
                    currentSellList.Add(jacketList[item]);
                }
                else
                {
                    equippedItemCheck = true;
                }
                break;
            case 2:
                if (bootList[item].itemID != equippedBoots.itemID)
                {
                    currentSellList.Add(bootList[item]);
                }
                else
                {
                    equippedItemCheck = true;
                }
                break;
            case 3:
                if (gloveList[item].itemID != equippedGloves.itemID)
                {
                    currentSellList.Add(gloveList[item]);
                }
                else
                {
                    equippedItemCheck = true;
                }
                break;
            case 4:
                if (shovelList[item].itemID != equippedShovel.itemID)
                {
                    currentSellList.Add(shovelList[item]);
                }
                else
                {
                    equippedItemCheck = true;
                }
                break;
            default:
                break;
        }
        // The price is summed from the whole selection each time, not changed by the one item
        // added.
        if (!equippedItemCheck)
        {
            long diamondValue = 0;

            foreach (Scroll_Items.Item r in currentSellList)
            {
                switch (r.rarity)
                {
                    case Scroll_Items.itemRarities.white:
                        diamondValue += 100;
                        break;
                    case Scroll_Items.itemRarities.green:
                        diamondValue += 250;
                        break;
                    case Scroll_Items.itemRarities.blue:
                        diamondValue += 500;
                        break;
                    case Scroll_Items.itemRarities.purple:
                        diamondValue += 800;
                        break;
                    case Scroll_Items.itemRarities.yellow:
                        diamondValue += 1100;
                        break;
                    case Scroll_Items.itemRarities.red1:
                        diamondValue += 2000;
                        break;
                    case Scroll_Items.itemRarities.red2:
                        diamondValue += 2000;
                        break;
                    default:
                        break;
                }
            }
            // Example: a purple and a red1 make 2800 units; at 50 per unit the button reads
            // 140,000 dirt, formatted by getDirtAsStringForAnnounce.
            sellDirt = averageDirtPerBlock * diamondValue;
            sellButtonText.text = "Sell\n" + currentGC.getDirtAsStringForAnnounce(sellDirt) + " Dirt";
            return true;
        }
        else
        {
            currentAP.addAnnouncement("Cannot sell an equipped item!");
        }

        return false;
    }

    public void removeItemFromSellList(int item, int list)
    {
        // Takes one row out of the selection and prices what is left in the same way. Remove drops
        // the first equal entry; if the item was not picked, the list is unchanged but the price
        // is still recomputed.
        switch (list)
        {
            case 0:
                currentSellList.Remove(hatList[item]);
                break;
            case 1:
                currentSellList.Remove(jacketList[item]);
                break;
            case 2:
                currentSellList.Remove(bootList[item]);
                break;
            case 3:
                currentSellList.Remove(gloveList[item]);
                break;
            case 4:
                currentSellList.Remove(shovelList[item]);
                break;
            default:
                break;
        }

        //Calculate dirt worth
        long diamondValue = 0;

        foreach (Scroll_Items.Item r in currentSellList)
        {
            switch (r.rarity)
            {
                case Scroll_Items.itemRarities.white:
                    diamondValue += 100;
                    break;
                case Scroll_Items.itemRarities.green:
                    diamondValue += 250;
                    break;
                case Scroll_Items.itemRarities.blue:
                    diamondValue += 500;
                    break;
                case Scroll_Items.itemRarities.purple:
                    diamondValue += 800;
                    break;
                case Scroll_Items.itemRarities.yellow:
                    diamondValue += 1100;
                    break;
                case Scroll_Items.itemRarities.red1:
                    diamondValue += 2000;
                    break;
                case Scroll_Items.itemRarities.red2:
                    diamondValue += 2000;
                    break;
                default:
                    break;
            }
        }

        sellDirt = averageDirtPerBlock * diamondValue;
        sellButtonText.text = "Sell\n" + currentGC.getDirtAsStringForAnnounce(sellDirt) + " Dirt";
    }

    public void sellSelectedItems(int list)
    {
        // Removes every picked item from list (equipItem numbering), redraws that list in place
        // and announces the sale. It pays sellDirt, the price last shown on the button, saves and
        // leaves sell mode. With nothing picked it plays the fail sound and announces that
        // instead. Either way the sell-all offer is refreshed at the end.
        if (currentSellList.Count > 0)
        {
            int count = currentSellList.Count;

            Scroll_Items.Item currentItem = new Scroll_Items.Item();
            long diamondValue = 0;

            // The highlights are cleared first, because the redraw below reuses the same row
            // objects.
            for (int i = 0; i < UIPoolList.Count; i++)
            {
                UIPoolList[i].setHighlightInactive();
            }

            //Remove all items and add up value
            for (int i = 0; i < count; i++)
            {
                currentItem = currentSellList[i];
                switch (list)
                {
                    case 0:
                        hatList.Remove(currentItem);
                        break;
                    case 1:
                        jacketList.Remove(currentItem);
                        break;
                    case 2:
                        bootList.Remove(currentItem);
                        break;
                    case 3:
                        gloveList.Remove(currentItem);
                        break;
                    case 4:
                        shovelList.Remove(currentItem);
                        break;
                    default:
                        break;
                }

                switch (currentItem.rarity)
                {
                    case Scroll_Items.itemRarities.white:
                        diamondValue += 100;
                        break;
                    case Scroll_Items.itemRarities.green:
                        diamondValue += 250;
                        break;
                    case Scroll_Items.itemRarities.blue:
                        diamondValue += 500;
                        break;
                    case Scroll_Items.itemRarities.purple:
                        diamondValue += 800;
                        break;
                    case Scroll_Items.itemRarities.yellow:
                        diamondValue += 1100;
                        break;
                    case Scroll_Items.itemRarities.red1:
                        diamondValue += 2000;
                        break;
                    case Scroll_Items.itemRarities.red2:
                        diamondValue += 2000;
                        break;
                    default:
                        break;
                }
            }
            // The selection is emptied before the redraw, so currentSellList holds nothing from
            // the sold rows.
            currentSellList.Clear();
            switch (list)
            {
                case 0:
                    createVisualHatItemListNoMovement();
                    break;
                case 1:
                    createVisualJacketItemListNoMovement();
                    break;
                case 2:
                    createVisualBootItemListNoMovement();
                    break;
                case 3:
                    createVisualGloveItemListNoMovement();
                    break;
                case 4:
                    createVisualShovelItemListNoMovement();
                    break;
                default:
                    break;
            }
            currentAP.addAnnouncement("Items sold for " + currentGC.getDirtAsStringForAnnounce(sellDirt) + " Dirt");
            sellButtonText.text = "Sell\n" + "0" + " Dirt";
            saveItems();
            // Dirt is added after the item save; saveItems stores no dirt.
            currentGC.addDirt(sellDirt);
            currentS.playLandOnItem();
            currentNUI.currentMenu = New_UI_Contoller.activeMenu.itemsEquip;
            // Leaving sell mode here restores the buttons and resets every row highlight.
            activateSellMode(false);

        }
        else
        {
            currentS.playUpgradeFail();
            currentAP.addAnnouncement("No items selected!");
        }
        // sellAll uses currentSelectedList, the list last priced, in sellAll's numbering; list
        // above is in equipItem's numbering and is not passed here.
        sellAll(currentSelectedList);
    }

    #endregion

    //Hand out the next unique item ID
    public long getItemID()
    {
        // Stores the next value of the counter and returns it, so each caller gets a distinct ID.
        // It saves at once so a restart does not hand out the same ID again. On a new save file
        // the counter starts at the default of 0, so the first ID is 1 and no item shares the 0
        // of an empty slot. For example, with the counter at 7 the caller gets 8 and the file
        // holds 8.
        currentSave.currentItemID++;
        long id = currentSave.currentItemID;
        saveItems();
        return id;
    }

    public equipmentSaveFile getItemFileForSave()
    {
        // Saves first, so the returned snapshot matches the live fields; the lists inside it are
        // the live List objects, not copies.
        saveItems();
        return currentSave;
    }
}
