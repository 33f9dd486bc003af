/*
 * Runs a repeating cycle of timed boosts. startBoostTimer counts down, then spawnBoost uses
 * generatorInt to pick a boost kind at random. The do*Reqs chain either arms a clickable
 * character, runs the boost at once when autoGen is set, restarts the timer, or falls through to
 * the next kind. Each boost's cooldown coroutine fills rechargeBar, undoes the effect and starts
 * boostTimer again. This keeps the loop going, so only one timer or cooldown chain should run at a
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Boost_Controller : MonoBehaviour {
    public int maxTime = 20;
    float selectedTime;
    public Ground_Generator_Optimised currentG;
    public Game_Controller currentGC;
    public Sound soundManager;
    public Text timeTillNext;
    public bool isRefinery, isDigger, isForeman;
    public Collider2D refineryCollider, diggerCollider, foremanCollider;
    public Renderer refineryGlow, foremanGlow, diggerGlow;
    public Renderer foremanSkinGlow, diggerSkinGlow, refinerySkinGlow;
    public Upgrades currentU;
    public Quarry_Save currentQS;
    public GameObject rechargeBarOutline, rechargeBar;
    public int generatorInt;
    public bool autoGen;
    public int increaseBoostTime;
    /// <summary>
    /// These are the base durations in seconds, 20, 10 and 20. setNewGeneratorTimes scales them.
    /// </summary>
    float diggerBoostTime = 20f, specialBoostTime = 10f, dirtBoostTime = 20f;
    public Energy_Controller currentEC;
    public bool specialBoostActive;
    public void setNewGeneratorTimes(int toSet)
    {
        increaseBoostTime = toSet;
        // increaseBoostTime is a percentage added to each base. For example, 50 gives 20 + 20 *
        // 0.5 = 30 s for the digger and dirt boosts and 15 s for the special boost.
        diggerBoostTime = 20f + (20f * (increaseBoostTime / 100f));
        specialBoostTime = 10f + (10f * (increaseBoostTime / 100f));
        dirtBoostTime = 20f + (20f * (increaseBoostTime / 100f));
    }
    public void setUpgradeUnlocks(bool u1, bool u2, bool u3, int gI)
    {
        // spawnBoost uses generatorInt as the number of boost kinds it draws from (1 to 4).
        generatorInt = gI;
    }
    public void startBoostTimer()
    {
        StartCoroutine(boostTimer());
    }
    /// <summary>
    /// Counts down maxTime seconds and spawns a boost at the end. The text is written on the first
    /// frame and then rewritten only when the whole-second value changes.
    /// </summary>
    private IEnumerator boostTimer()
    {
        float i = 0;
        int prevI = -1;
        // Shows the countdown text before the first frame writes to it, and hides the recharge bar
        // until a boost cooldown shows it again.
        if (!timeTillNext.enabled)
        {
            timeTillNext.enabled = true;
        }
        rechargeBar.SetActive(false);
        rechargeBarOutline.SetActive(false);
        while (i < maxTime)
        {
            i += Time.deltaTime;
            // With maxTime 20 and i at 0.3 after the first frame, prevI becomes 20 and the text
            // reads "Boost in 20s", because n0 rounds 19.7. The text is written again once (int)i
            // reaches 1.
            if (maxTime - (int)i != prevI)
            {
                timeTillNext.text = "Boost in\n" + (maxTime - i).ToString("n0") + "s";
                prevI = maxTime - (int)i;
            }
            yield return null;
        } 
        timeTillNext.text = "Boost Ready!";
        spawnBoost();
    }
    private void doDiggerReqs()
    {
        // This kind is used only if the upgrade is owned. Without autoGen the character is armed
        // with a collider and a glow for the player to click. The skin glow replaces the base glow
        // when a digger skin is active.
        if (currentU.upgradeDiggerCount>0)
        {
            if (!autoGen)
            {
                isDigger = true;
                diggerCollider.enabled = true;
                if (currentQS.currentData.diggerskinActive == 0)
                {
                    diggerGlow.enabled = true;
                }
                else
                {
                    diggerSkinGlow.enabled = true;
                }
            } else
            {
                soundManager.playBoost();
                doDiggerBoost();
            }
        } else if (generatorInt == 1)
        {
            startBoostTimer();
        }
        else
        {
            doForemanReqs();
        }
    }
    private void doForemanReqs()
    {
        if (currentU.upgradeForemanCount>0)
        {
            if (!autoGen)
            {
                isForeman = true;
                foremanCollider.enabled = true;
                if (currentQS.currentData.demonSkinActive == 0)
                {
                    foremanGlow.enabled = true;
                }
                else
                {
                    foremanSkinGlow.enabled = true;
                }
            } else
            {
                soundManager.playBoost();
                StartCoroutine(doAllSpecialBoost());
            }
        } else if (generatorInt == 2)
        {
            startBoostTimer();
        }
        else
        {
            doRefineryReqs();
        }
    }
    private void doRefineryReqs()
    {
        if (currentU.upgradeRefineryCount>0)
        {
            if (!autoGen)
            {
                isRefinery = true;
                refineryCollider.enabled = true;
                if (currentQS.currentData.factorySkinActive == 0)
                {
                    refineryGlow.enabled = true;
                }
                else
                {
                    refinerySkinGlow.enabled = true;
                }
            } else
            {
                soundManager.playBoost();
                doDoubleDirtValue();
            }
        } else if (generatorInt == 3)
        {
            startBoostTimer();
        }
        else
        {
            doDirtPileReqs();
        }
    }
    private void doDirtPileReqs()
    {
        StartCoroutine(doFlatDirtAmount());
    }
    private void spawnBoost()
    {
        // Random.Range with ints excludes its upper bound, so generatorInt n gives each of the
        // first n kinds an equal 1/n chance. Values outside 1 to 4 match no case.
        switch (generatorInt)
        {
            case 1: doDiggerReqs();
                break;
            case 2:
                switch (Random.Range(0,2))
                {
                    case 0: doDiggerReqs();
                        break;
                    case 1: doForemanReqs();
                        break;
                }
                break;
            case 3:
                switch (Random.Range(0,3))
                {
                    case 0: doDiggerReqs();
                        break;
                    case 1: doForemanReqs();
                        break;
                    case 2: doRefineryReqs();
                        break;
                }
                break;
            case 4:
                switch (Random.Range(0,4))
                {
                    case 0: doDiggerReqs();
                        break;
                    case 1: doForemanReqs();
                        break;
                    case 2: doRefineryReqs();
                        break;
                    case 3: doDirtPileReqs();
                        break;
                }
                break;
        }
    }
    public IEnumerator doAllSpecialBoost()
    {
        // Polls once per frame until the energy controller allows the effect. Only then are the
        // flag, the text and the armed foreman changed.
        while (!currentEC.canUseEffect())
        {
            yield return null;
        }
        specialBoostActive = true;
        timeTillNext.text = "Foreman\nBoost Active!";
        isForeman = false;
        foremanCollider.enabled = false;
        if (foremanGlow.enabled)
        {
            foremanGlow.enabled = false;
        }
        if (foremanSkinGlow.enabled)
        {
            foremanSkinGlow.enabled = false;
        }
        // Picks gold or diamond with equal odds. allSpecialCooldown later calls
        // changeAllBlocksBack to restore the ground.
        int randomSpecial = Random.Range(0, 2);
        switch (randomSpecial)
        {
            case 0:
                currentG.changeAllGold();
                break;
            case 1:
                currentG.changeAllDiamond();
                break;
        }
        StartCoroutine(allSpecialCooldown());
        
    }
    private IEnumerator allSpecialCooldown()
    {
        float i = 0f;
        rechargeBar.SetActive(true);
        rechargeBarOutline.SetActive(true);
        while (i < specialBoostTime)
        {
            i += Time.deltaTime;
            // The bar's x scale grows from 0 to 2.6 in step with elapsed time, and y is kept. With
            // specialBoostTime 10 and i at 5, x is 1.3.
            rechargeBar.transform.localScale = Vector3.Lerp(new Vector3(0f, rechargeBar.transform.localScale.y, 1.0f), new Vector3(2.6f, rechargeBar.transform.localScale.y, 1.0f), i / specialBoostTime);
            yield return null;
        }
        // Collapses the bar to zero width before the next countdown hides it. specialBoostActive
        // is cleared only after the blocks are restored.
        rechargeBar.transform.localScale = new Vector3(0f, rechargeBar.transform.localScale.y, 1f);
        currentG.changeAllBlocksBack();
        StartCoroutine(boostTimer());
        specialBoostActive = false;
    }
    public void doDiggerBoost()
    {
        timeTillNext.text = "Digger\nBoost Active!";
        currentGC.setDiggerBoost();
        StartCoroutine(diggerBoostCooldown());
    }
    private IEnumerator diggerBoostCooldown()
    {
        rechargeBar.SetActive(true);
        rechargeBarOutline.SetActive(true);
        isDigger = false;
        diggerCollider.enabled = false;
        // Turns off whichever glow doDiggerReqs enabled: the base glow if it is on, otherwise the
        // skin glow.
        if (diggerGlow.enabled)
        {
            diggerGlow.enabled = false;
        } else
        {
            diggerSkinGlow.enabled = false;
        }
        float i = 0f;
        // Runs for diggerBoostTime, which includes any increase set by setNewGeneratorTimes. The
        // digger boost ends only after the bar is full.
        while (i<diggerBoostTime)
        {
            i += Time.deltaTime;
            rechargeBar.transform.localScale = Vector3.Lerp(new Vector3(0f, rechargeBar.transform.localScale.y, 1.0f), new Vector3(2.6f, rechargeBar.transform.localScale.y, 1.0f), i / diggerBoostTime);
            yield return null;
        }
        rechargeBar.transform.localScale = new Vector3(0f, rechargeBar.transform.localScale.y, 1f);
        currentGC.endDiggerBoost();
        StartCoroutine(boostTimer());
    }
    public IEnumerator doFlatDirtAmount()
    {
        currentGC.giveTenPercentDirt();
        currentGC.updateVisualDirt(true,true);
        float i = 0;
        timeTillNext.text = "+1% Dirt!";
        // Shows the announcement for about 3 seconds before the countdown text replaces it.
        while (i<3f)
        {
            i += Time.deltaTime;
            yield return null;
        }
        StartCoroutine(boostTimer());
    }
    public void doDoubleDirtValue()
    {
        timeTillNext.text = "Refinery\nBoost Active!";
        isRefinery = false;
        refineryCollider.enabled = false;
        // Like the digger, this clears only the glow that was enabled. Either way the refinery
        // collider is turned off.
        if (refineryGlow.enabled)
        {
            refineryGlow.enabled = false;
        } else
        {
            refinerySkinGlow.enabled = false;
        }
        currentGC.setDoubleDirt();
        StartCoroutine(doubleDirtCooldown());
    }
    private IEnumerator doubleDirtCooldown()
    {
        float i = 0f;
        rechargeBar.SetActive(true);
        rechargeBarOutline.SetActive(true);
        // Follows the same pattern as the other cooldowns: the bar fills over dirtBoostTime, then
        // setDoubleDirt is undone with endDoubleDirt and the countdown restarts.
        while (i<dirtBoostTime)
        {
            i += Time.deltaTime;
            rechargeBar.transform.localScale = Vector3.Lerp(new Vector3(0f, rechargeBar.transform.localScale.y, 1.0f), new Vector3(2.6f, rechargeBar.transform.localScale.y, 1.0f), i / dirtBoostTime);
            yield return null;
        }
        rechargeBar.transform.localScale = new Vector3(0f, rechargeBar.transform.localScale.y, 1f);
        currentGC.endDoubleDirt();
        StartCoroutine(boostTimer());
    }
}
