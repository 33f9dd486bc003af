/*
 * Owns the 322 ground blocks and decides what each one becomes. createGround collects the blocks
 * from theGround's children and fills them with setNewGround. setNewGround either applies the
 * Game_Controller's active special boost to every block or rolls a type per block through
 * getBlock. The setAll methods switch every block and the day-night controller to one setting. The
 * changeAll methods convert blocks and record a special boost, and the super boost reverts
 * everything after 20 seconds of frame time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ground_Generator_Optimised : MonoBehaviour
{
    private Change_Block_Events cB;
    /// <summary>
    /// Chance weights for getBlock's checks. Each check passes when a roll over 0..99 reaches 99
    /// minus its weight, which is weight + 1 times in 100.
    /// </summary>
    int coalPercentage = 60;
    int copperPercentage = 20;
    int silverPercentage = 10;
    int goldPercentage = 5;
    int gnomePercentage = 10;
    int diamondPercentage = 1;
    public float energyPercentage = 0.5f;

    /// <summary>
    /// Added to both the gnome and diamond weights in getBlock.
    /// </summary>
    public int gnomeDiamondPercentage { get; set; }

    /// <summary>
    /// Gate for rare blocks, which getBlock compares against a 0..99 roll; upgradeForeman adds 1
    /// and saves it.
    /// </summary>
    public float foremanPercentage;

    private int currentBlockCount = 0;
    public Change_Block_Events[] currentBlocks = new Change_Block_Events[322];
    public Transform theGround;

    public Day_Night currentDN;
    public Upgrades currentU;
    public Extras_Manager currentEm;
    public Statistics currentStats;
    public Game_Controller currentController;
    public Save_Load currentSaveLoad;
    public Research_Lab_Manager currentRLM;
    /// <summary>
    /// Marks that an earlier check in the current getBlock call has already chosen a type; it is
    /// reset before returning.
    /// </summary>
    bool blockCreated = false;

    public Animator cometAnim;
    private int cometAnimHash;

    public bool superBoostActive = false;

    public Announcement_Panel currentAP;

    private void OnEnable()
    {
        cometAnimHash = Animator.StringToHash("Fly");
    }

    public void setAllUnderwater()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.setUnderwater();
        }
        currentDN.changeToUnderwater();
    }

    public void setAllMoon()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.setMoon();
        }
        currentDN.changeToMoon();
    }

    public void setAllSun()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.setSun();
        }
        currentDN.changeToSun();
    }

    public void setAllDimension()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.setDirtDimension();
        }
        currentDN.changeToDirtDimension();
    }

    public void createGround(float p)
    {
        foremanPercentage = p;
        // Any foreman value above zero turns the foreman extras on; zero leaves them as they are.
        if (foremanPercentage > 0)
        {
            currentEm.foremanOn();
        }
        // Children are taken in reverse, so index 0 holds child 321; this assumes exactly 322
        // children, matching the array.
        for(int j=0;j < theGround.childCount; j++)
        {
            currentBlocks[j] = theGround.GetChild(321 - j).GetComponent<Change_Block_Events>();
        }
        setNewGround();

        currentController.sendGround(currentBlocks);
    }
    private int getBlock()
    {
        // If the foreman roll fails, the block is plain dirt (0).
        if (Random.Range(0, 100) <= foremanPercentage)
        {
            // This starting value is always replaced, either by a check below or by the coal
            // fallback.
            int returnVal = Random.Range(0, 100);



            // Each check draws a fresh roll and is taken only while nothing has been chosen, so
            // the order sets priority. Coal passes on 39 to 99, 61 times in 100; copper (79 to 99,
            // 21 in 100) is tried only when coal fails.
            if (Random.Range(0, 100) >= 99-coalPercentage && !blockCreated)
            {
                blockCreated = true;
                returnVal = 1;
            }

            if (Random.Range(0, 100) >= 99-copperPercentage && !blockCreated)
            {
                blockCreated = true;
                returnVal = 2;
            }

            if (Random.Range(0, 100) >= 99-silverPercentage && !blockCreated)
            {
                blockCreated = true;
                returnVal = 3;
            }

            if (Random.Range(0, 100) >= 99-(gnomePercentage + gnomeDiamondPercentage) && !blockCreated)
            {
                blockCreated = true;
                returnVal = 5;
            }

            if (Random.Range(0, 100) >= 99-goldPercentage && !blockCreated)
            {
                blockCreated = true;
                returnVal = 4;
            }

            if (Random.Range(0, 100) >= 99-(diamondPercentage + gnomeDiamondPercentage) && !blockCreated)
            {
                blockCreated = true;
                returnVal = 6;
            }

            // The energy block needs the research flag at 1 and uses a float roll; with 0.5, that
            // roll must reach 98.5.
            if (currentRLM.energyBlock == 1 && Random.Range(0f, 100f) >= 99 - energyPercentage && !blockCreated)
            {
                blockCreated = true;
                returnVal = 8;
            }

            // When every check fails, the block falls back to coal rather than dirt.
            if (!blockCreated)
            {
                returnVal = 1;
            }


            blockCreated = false;
            return returnVal;
        }
        return 0;
    }

    public void setNewGround()
    {
        int count = currentBlocks.Length;
        for(int j = 0; j < count; j++)
        {
            // The boost is re-read for each block. Any value from 1 to 5 fills the block with that
            // type and skips the roll.
            int boost = currentController.currentSpecialBoost;
            cB = currentBlocks[j];
            cB.resetBlock();
            switch (boost)
            {
                case 0: // normal
                    break;
                case 1: // copper
                    cB.setCopper();
                    continue;
                case 2: //silver
                    cB.setSilver();
                    continue;
                case 3: //gold
                    cB.setGold();
                    continue;
                case 4: //diamond
                    cB.setDiamond();
                    continue;
                case 5: //super
                    cB.setSuperBlock();
                    continue;
                // Unknown boost values also skip the roll, leaving the block only reset.
                default:
                    continue;
            }
            // Only boost 0 reaches here. getBlock returns 0 to 6 or 8, and each of those is
            // matched below.
            switch (getBlock())
            {
                case 0:
                    cB.setDirt();
                    cB.setType(0);
                    break;
                case 1:
                    cB.setCoal();
                    cB.setType(1);
                    break;
                case 2:
                    cB.setCopper();
                    cB.setType(2);
                    break;
                case 3:
                    cB.setSilver();
                    cB.setType(3);
                    break;
                case 4:
                    cB.setGold();
                    cB.setType(4);
                    break;
                case 5:
                    cB.setGnomeBlock();
                    cB.setType(5);
                    break;
                case 6:
                    cB.setDiamond();
                    cB.setType(6);
                    break;
                case 8:
                    cB.setEnergyBlock();
                    cB.setType(8);
                    break;

            }
        }
    }

    public void upgradeForeman()
    {
        // Each upgrade raises the foreman chance by one point and writes it straight to the save
        // data.
        foremanPercentage++;
        currentSaveLoad.currentSaveQuarryPrestige.formanPercent = foremanPercentage;
    }

    public float getForeman()
    {
        return foremanPercentage;
    }

    public void changeCurrentGnomes()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.changeGnomes();
        }
    }

    public void changeAllCopper()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.setCopper();
        }
        currentController.setSpecialBoost(1);
    }

    public void changeAllSilver()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.setSilver();
        }
        currentController.setSpecialBoost(2);
    }
    public void changeAllGold()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            // Gold, diamond and super conversions skip hidden blocks, while copper and silver
            // convert every block.
            if (!block.isHidden)
            {
                block.setGold();
            }
        }
        currentController.setSpecialBoost(3);
    }
    public void changeAllDiamond()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            if (!block.isHidden)
            {
                block.setDiamond();
            }
        }
        currentController.setSpecialBoost(4);
    }

    public void changeAllBlocksBack()
    {
        currentController.resetSpecialBoost();
        foreach (Change_Block_Events block in currentBlocks)
        {
            block.resetAllBlocks();
        }
    }

    public void changeAllSuper()
    {
        foreach (Change_Block_Events block in currentBlocks)
        {
            if (!block.isHidden)
            {
                block.setSuperBlock();
            }
        }
        currentController.setSpecialBoost(5);
        // Starts the 20-second timer that reverts the blocks and clears superBoostActive.
        StartCoroutine(superCooldown());
    }

    private IEnumerator superCooldown()
    {
        float elapsedTime = 0f;
        while(elapsedTime < 20f)
        {
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        currentController.setSpecialBoost(0);
        changeAllBlocksBack();
        superBoostActive = false;
    }

    public bool doSuperBoost()
    {
        // Only the flag and the comet animation are handled here. The flag stays set until
        // superCooldown finishes, so a second request in that window is refused with an
        // announcement.
        if (!superBoostActive)
        {
            superBoostActive = true;
            cometAnim.SetTrigger(cometAnimHash);
            return true;
        }
        else
        {
            currentAP.addAnnouncement("Already active!");
        }
        return false;
    }
}
