/*
 * Chooses what one block shows: the dirt sprite on this object, or one of eight child overlay
 * objects (coal, copper, silver, gold, diamond, gnome, super block, energy block). setType stores
 * a type code, and resetAllBlocks later turns that code into visuals by calling the matching set
 * method. Each set method activates exactly one overlay and deactivates the other seven; only
 * setDirt turns the dirt renderer on. The theme methods swap sprites on the dirt renderer and six
 * overlay renderers without changing which one is active. hideBlock turns everything off and
 * raises isHidden, which stops resetAllBlocks, changeGnomes and changeAllBlocks from acting until
 * resetBlock clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Change_Block_Events : MonoBehaviour
{
	/// <summary>
	/// Type code read by resetAllBlocks, using the table below; only setType and the inspector
	/// write it, so no set method changes it.
	/// </summary>
	public int currentType;
	private Animator currentAnimController;
	// 0 = dirt
	// 1 = coal
	// 2 = copper
	// 3 = silver
	// 4 = gold
	// 5 = Gnome
	// 6 = diamond
	// 7 = Super Block
	// 8 = Energy Block
	private bool isGnome;
	public Sprite baseDirtBlock;
    public Sprite baseGnomeBlock;
	public SpriteRenderer coal;
	public SpriteRenderer copper;
	public SpriteRenderer silver;
	public SpriteRenderer gold;
	public SpriteRenderer diamond;
	public SpriteRenderer gnome;
    public SpriteRenderer superBlock;
    public SpriteRenderer energyBlock;
    public GameObject coalGO;
	public GameObject copperGO;
	public GameObject silverGO;
	public GameObject goldGO;
	public GameObject diamondGO;
	public GameObject gnomeGO;
	public GameObject superBlockGO;
	public GameObject energyBlockGO;
	public bool isHidden;
	/// <summary>
	/// Renderer on this object, fetched in OnEnable; the theme and set methods throw if they run
	/// before the object has ever been enabled.
	/// </summary>
	private SpriteRenderer theDirt;
	public Sprite moonDirt;
	public Sprite moonCoal;
	public Sprite moonCopper;
	public Sprite moonSilver;
	public Sprite moonGold;
	public Sprite moonDiamond;
	public Sprite moonGnome;

	public Sprite underwaterDirt;
	public Sprite underwaterCoal;
	public Sprite underwaterCopper;
	public Sprite underwaterSilver;
	public Sprite underwaterGold;
	public Sprite underwaterDiamond;
	public Sprite underwaterGnome;

	public Sprite dirtCoal;
	public Sprite dirtCopper;
	public Sprite dirtSilver;
	public Sprite dirtGold;
	public Sprite dirtDiamond;

	public Sprite sunDirt;
	public Sprite sunCoal;
	public Sprite sunCopper;
	public Sprite sunSilver;
	public Sprite sunGold;
	public Sprite sunDiamond;
	public Sprite sunGnome;

	void OnEnable()
	{
		theDirt = GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Re-skins the dirt and the six overlay renderers listed here; the super block and energy
	/// block renderers keep their sprites in every theme.
	/// </summary>
	public void setUnderwater()
    {
		theDirt.sprite = underwaterDirt;
		coal.sprite = underwaterCoal;
		copper.sprite = underwaterCopper;
		silver.sprite = underwaterSilver;
		gold.sprite = underwaterGold;
		diamond.sprite = underwaterDiamond;
		gnome.sprite = underwaterGnome;
	}

	public void setMoon()
	{
		theDirt.sprite = moonDirt;
		coal.sprite = moonCoal;
		copper.sprite = moonCopper;
		silver.sprite = moonSilver;
		gold.sprite = moonGold;
		diamond.sprite = moonDiamond;
		gnome.sprite = moonGnome;
	}
	/// <summary>
	/// Unlike the other themes, the dirt and gnome sprites here come from the base sprites rather
	/// than from a themed set.
	/// </summary>
	public void setDirtDimension()
    {
		theDirt.sprite = baseDirtBlock;
		coal.sprite = dirtCoal;
		copper.sprite = dirtCopper;
		silver.sprite = dirtSilver;
		gold.sprite = dirtGold;
		diamond.sprite = dirtDiamond;
		gnome.sprite = baseGnomeBlock;
	}
	public void setSun()
	{
		theDirt.sprite = sunDirt;
		coal.sprite = sunCoal;
		copper.sprite = sunCopper;
		silver.sprite = sunSilver;
		gold.sprite = sunGold;
		diamond.sprite = sunDiamond;
		gnome.sprite = sunGnome;
	}

	/// <summary>
	/// Only records the code; nothing changes on screen until resetAllBlocks runs.
	/// </summary>
	public void setType(int type)
    {
		currentType = type;
    }

	/// <summary>
	/// Applies currentType, e.g. 6 calls setDiamond. A code outside 0 to 8 matches no case and
	/// leaves the visuals as they are, and a hidden block ignores the call entirely.
	/// </summary>
	public void resetAllBlocks()
	{
		if (!isHidden)
		{
			switch (currentType)
			{
				case 0:
					setDirt();
					break;
				case 1:
					setCoal();
					break;
				case 2:
					setCopper();
					break;
				case 3:
					setSilver();
					break;
				case 4:
					setGold();
					break;
				case 5:
					setGnomeBlock();
					break;
				case 6:
					setDiamond();
					break;
				case 7:
					setSuperBlock();
					break;
				case 8:
					setEnergyBlock();
					break;
			}
		}
	}
	/// <summary>
	/// Turns a shown gnome block into a diamond. currentType stays 5, so a later resetAllBlocks
	/// shows the gnome again.
	/// </summary>
	public void changeGnomes()
	{
		if (isGnome && !isHidden)
		{
			setDiamond();
			isGnome = false;
		}
	}
	/// <summary>
	/// Its codes follow their own order rather than the table above: 1 copper, 2 silver, 3 gold, 4
	/// diamond, 5 super block, 6 energy block. Any other code does nothing, and currentType is left
	/// unchanged.
	/// </summary>
	void changeAllBlocks(int type)
    {
		if (!isHidden)
		{
			switch (type)
			{
				case 1:
					setCopper();
					break;
				case 2:
					setSilver();
					break;
				case 3:
					setGold();
					break;
				case 4:
					setDiamond();
					break;
				case 5:
					setSuperBlock();
					break;
				case 6:
					setEnergyBlock();
					break;
			}
		}
	}

	/// <summary>
	/// Only clears the flag and restores no visuals; the block appears again once a set method
	/// runs, for example through resetAllBlocks.
	/// </summary>
	public void resetBlock()
	{
		isHidden = false;
	}

	/// <summary>
	/// With isHidden set, the dirt and all eight overlays stay off until resetBlock and then a set
	/// method run; setting the flag first makes the guarded methods skip this block.
	/// </summary>
	public void hideBlock()
	{
		isHidden = true;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}

	/// <summary>
	/// Each set method has the same shape: it activates its own overlay, deactivates the others and
	/// clears isGnome (setGnomeBlock sets it instead). The activeSelf checks only skip SetActive
	/// calls that would change nothing.
	/// </summary>
	public void setCoal()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (!coalGO.activeSelf)
		{
			coalGO.SetActive(true);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	public void setCopper()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (!copperGO.activeSelf)
		{
			copperGO.SetActive(true);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	public void setSilver()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (!silverGO.activeSelf)
		{
			silverGO.SetActive(true);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	public void setGold()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (!goldGO.activeSelf)
		{
			goldGO.SetActive(true);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	public void setDiamond()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (!diamondGO.activeSelf)
		{
			diamondGO.SetActive(true);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	/// <summary>
	/// The only set method that enables the dirt renderer; here every overlay is switched off.
	/// </summary>
	public void setDirt()
	{
		isGnome = false;
		theDirt.enabled = true;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	/// <summary>
	/// The only place isGnome becomes true, which lets changeGnomes act on this block.
	/// </summary>
	public void setGnomeBlock()
	{
		isGnome = true;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (!gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(true);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	public void setSuperBlock()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (!superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(true);
		}
		if (energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(false);
		}
	}
	public void setEnergyBlock()
	{
		isGnome = false;
		theDirt.enabled = false;
		if (coalGO.activeSelf)
		{
			coalGO.SetActive(false);
		}
		if (copperGO.activeSelf)
		{
			copperGO.SetActive(false);
		}
		if (silverGO.activeSelf)
		{
			silverGO.SetActive(false);
		}
		if (goldGO.activeSelf)
		{
			goldGO.SetActive(false);
		}
		if (diamondGO.activeSelf)
		{
			diamondGO.SetActive(false);
		}
		if (gnomeGO.activeSelf)
		{
			gnomeGO.SetActive(false);
		}
		if (superBlockGO.activeSelf)
		{
			superBlockGO.SetActive(false);
		}
		if (!energyBlockGO.activeSelf)
		{
			energyBlockGO.SetActive(true);
		}
	}
}
