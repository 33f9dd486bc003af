using UnityEngine;
using UnityEngine.UI;

public class Gnome_Throw : MonoBehaviour {
    public Animator gnomeAnimator;
    int gnomeAnimHash, gnomeLand, gnomeJump;
    public SpriteRenderer gnomeSprite;
    int gnomeThrowCycle;
    public bool throwing;
    public Game_Controller currentGC;
    public Text announceText;
    private double gnomeDirt;
    public Announcement_Panel currentAP;
    private void Start()
    {
        gnomeAnimHash = Animator.StringToHash("Throw");
        gnomeLand = Animator.StringToHash("Land");
        gnomeJump = Animator.StringToHash("Jump");
    }
    public Sound currentS;
    /// <summary>
    /// Returns false and posts an announcement if a throw is already running, so only one throw
    /// runs at a time. The dirt total is worked out once here, at the start, so every cycle pays
    /// the same share.
    /// </summary>
    public bool doGnomeAnimation()
    {
        if (!throwing)
        {
            throwing = true;
            gnomeAnimator.SetTrigger(gnomeLand);
            gnomeDirt = getHugeDirt();
            announceText.rectTransform.anchoredPosition = new Vector3(0f, -290f);
            return true;
        } else
        {
            currentAP.addAnnouncement("Already active!");
            return false;
        }
        
            
    }
    /// <summary>
    /// Each throw cycle is expected to call addGnomeCycle; this call only starts the throw
    /// animation.
    /// </summary>
    public void landed()
    {
        gnomeAnimator.SetTrigger(gnomeAnimHash);
        currentS.playGnomeLand();
    }
    /// <summary>
    /// Each of the 10 cycles (0 to 9) adds a tenth of gnomeDirt to the spendable dirt and to
    /// overallDirt. On the tenth call the counter resets, throwing clears and the jump-away trigger
    /// fires.
    /// </summary>
    public void addGnomeCycle()
    {
        currentS.playGnomeThrow();
        gnomeThrowCycle++;
        currentGC.addDirt(gnomeDirt/10);
        announceText.gameObject.SetActive(true);
        announceText.text = "+" + currentGC.getDirtAsStringForAnnounce(gnomeDirt/10);
        announceText.GetComponent<Announce_UI_object>().startText(0.4f);
        currentGC.UpdateProgressBar();
        currentGC.setDirtText(true);
        if (gnomeThrowCycle>=10) {
            gnomeThrowCycle = 0;
            gnomeAnimator.SetBool(gnomeAnimHash, false);
            throwing = false;
            gnomeAnimator.SetTrigger(gnomeJump);
        }
    }
    public void playGnomeLeave()
    {
        currentS.playGnomeLeave();
    }
    private void resetText()
    {
        announceText.rectTransform.anchoredPosition = new Vector3(0f, -602f);
        announceText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Rolls 100 times per gnome block and returns ten times the sum. For example, 3 blocks that
    /// each give 5 per roll come to 3 * 100 * 5 * 10 = 15000. A roll counts as foreman-affected
    /// when a 0 to 99 draw is at or below foremanPercentage. Such a roll maps to rarity 0 (draw of
    /// 61 or more), 1, 2, 3, 4 or 6, each lower band going to a rarer block.
    /// </summary>
    public double getHugeDirt()
    {
        double toReturn = 0;
        for (int i = 0; i<100; i++)
        {
            for (int j = 0; j < currentGC.gnomeBlocks; j++)
            {
                int rarityRand = Random.Range(0, 100);
                if (Random.Range(0, 100) <= currentGC.currentGenerator.foremanPercentage)
                {
                    if (rarityRand >= 61)
                    {
                        rarityRand = 0;
                        toReturn+=currentGC.getGnomeDirt(rarityRand);
                    }

                    else if (rarityRand >= 39)
                    {
                        rarityRand = 1;
                        toReturn += currentGC.getGnomeDirt(rarityRand);
                    }

                    else if (rarityRand >= 19)
                    {
                        rarityRand = 2;
                        toReturn += currentGC.getGnomeDirt(rarityRand);
                    }
                    else if (rarityRand >= 6)
                    {
                        rarityRand = 3;
                        toReturn += currentGC.getGnomeDirt(rarityRand);
                    }

                    else if (rarityRand >= 2)
                    {
                        rarityRand = 4;
                        toReturn += currentGC.getGnomeDirt(rarityRand);
                    }

                    else
                    {
                        rarityRand = 6;
                        toReturn += currentGC.getGnomeDirt(rarityRand);
                    }
                } else
                {
                    rarityRand = 0;
                    toReturn += currentGC.getGnomeDirt(rarityRand);
                }
                
                
            }
        }
        return toReturn*10;

    }

}
