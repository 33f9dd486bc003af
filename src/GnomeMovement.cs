/*
 * Drives one gnome's round trip. setGnome works out the dirt it carries and starts it walking from
 * its current spot toward endPos along x. Update moves it there, delivers the dirt once on arrival
 * and walks it back; resetGnome then clears its state, parks it at (0, 5, 0) and deactivates it.
 * The payout is rolled per block from the Game_Controller's gnome block count, using the foreman
 * chance from Ground_Generator_Optimised. Super gnomes differ only in how the carried dirt is
 * shown and hidden, through Super_Gnome.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class GnomeMovement : MonoBehaviour
{
    /// <summary>
    /// Captured in setGnome from wherever the gnome is when sent; the return leg heads back here.
    /// </summary>
    Vector3 startPos;

    Vector3 endPosVector;
    /// <summary>
    /// False on the outbound leg; it is set true in the frame the dirt is delivered and cleared in
    /// resetGnome.
    /// </summary>
    bool backwards = false;

    bool isSuper = false;
    bool gnomeActive = false;
    /// <summary>
    /// Multiplier applied to the rolled payout; resetGnome puts it back to 1.
    /// </summary>
    int represents = 1;

    public Renderer carryDirt;
    /// <summary>
    /// Total dirt worked out in setGnome and added to the game in deliver.
    /// </summary>
    double gnomeDirt = 0;

    public Upgrades currentU;
    public Game_Controller currentGC;
    public Ground_Generator_Optimised GCPercent;

    public Transform endPos;

    public Gnome_Announce dirtCounter;

    public Super_Gnome currentSG;

    public void setGnome(bool super, int c)
    {
        startPos = transform.position;
        // The target takes only endPos's x; y and z stay at the start, so the walk is horizontal.
        endPosVector = new Vector3(endPos.position.x, startPos.y, startPos.z);

        isSuper = super;
        represents = c;
        // The count is read as a double, so the loop bound below can be fractional.
        double tmpCount = currentGC.gnomeBlocks;
        double tmpDirt = 0;

        // Above 1000 blocks the payout is estimated from 1000 sample rolls and scaled up, which
        // caps the loop. For example, 5000 blocks with samples summing to S give S / 1000 * 5000 =
        // 5S, which is then multiplied by represents.
        if(tmpCount > 1000)
        {
            for (int j = 0; j < 1000; j++)
            {
                int roll = Random.Range(0, 100);
                // This roll is separate from roll above. Random.Range over 0..99 compared with <=
                // means a foreman value of 0 still passes on a 0, so 1 in 100 rolls use the
                // resource table.
                if(Random.Range(0, 100) <= GCPercent.getForeman())
                {
                    // The checks run down from the top of 0..99: dirt 39%, coal 22%, copper 20%,
                    // silver 13%, gold 4% and diamond 2%.
                    if (roll >= 61)
                    {
                        roll = 0; //dirt
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 39)
                    {
                        roll = 1; // coal
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 19)
                    {
                        roll = 2; // copper
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 6)
                    {
                        roll = 3; // silver
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 2)
                    {
                        roll = 4; // gold
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else
                    {
                        roll = 6; // diamond
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                }
                else
                {
                    // When the foreman roll fails, the block counts as plain dirt.
                    roll = 0; //dirt
                    tmpDirt += currentGC.getGnomeDirt(roll);
                }
                
            }
            tmpDirt /= 1000;
            tmpDirt *= tmpCount;
            gnomeDirt = tmpDirt *represents;
            gnomeActive = true;
        }
        else
        {
            // With 1000 or fewer blocks, every block is rolled; a fractional count runs one extra
            // pass, so 2.5 gives three rolls.
            for (int j = 0; j < tmpCount; j++)
            {
                int roll = Random.Range(0, 100);
                if (Random.Range(0, 100) <= GCPercent.getForeman())
                {
                    if (roll >= 61)
                    {
                        roll = 0; //dirt
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 39)
                    {
                        roll = 1; // coal
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 19)
                    {
                        roll = 2; // copper
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 6)
                    {
                        roll = 3; // silver
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else if (roll >= 2)
                    {
                        roll = 4; // gold
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                    else
                    {
                        roll = 6; // diamond
                        tmpDirt += currentGC.getGnomeDirt(roll);
                    }
                }
                else
                {
                    roll = 0; //dirt
                    tmpDirt += currentGC.getGnomeDirt(roll);
                }

            }
            // No averaging here, because the sum already covers the whole count.
            gnomeDirt = tmpDirt * represents;
            gnomeActive = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (gnomeActive)
        {
            if (!backwards)
            {
                // Arrival is judged on x alone and assumes endPos lies to the left: the gnome
                // stops once it is within 0.05 units of the target's x.
                if(transform.position.x - endPosVector.x >= 0.05f)
                {
                    if (!isSuper)
                    {
                        // MoveTowards does not overshoot, so each frame steps at most 1.5 *
                        // deltaTime units.
                        transform.position = Vector3.MoveTowards(transform.position, endPosVector, Time.deltaTime * 1.5f);
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, endPosVector, Time.deltaTime * 1.5f);
                    }
                }
                else
                {
                    // deliver runs once per trip because backwards flips in the same frame, and
                    // the outbound branch is not entered again until resetGnome.
                    deliver();
                    backwards = true;
                }
            }
            else
            {
                if (!isSuper)
                {
                    transform.position = Vector3.MoveTowards(transform.position, startPos, Time.deltaTime * 1.5f);
                    // On the way back, ordinary gnomes have y snapped to the start height and z
                    // forced to 0; super gnomes stay where MoveTowards puts them.
                    if (transform.position.y != startPos.y)
                    {
                        transform.position = new Vector3(transform.position.x, startPos.y, 0);
                    }
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, startPos, Time.deltaTime * 1.5f);
                }

                    // The trip ends within 0.05 units of the start's x, approached from the left.
                    if (startPos.x - transform.position.x <= 0.05f)
                {
                    resetGnome();
                }
            }
         }
    }
        
        /// <summary>
        /// Formats an amount with a scale suffix. The largest threshold the value reaches wins, and
        /// the value is divided by that power and printed to two decimals, so 2,500,000 becomes
        /// "2.50m". From 1e63 upward it uses "n2", which adds group separators, and the steps widen
        /// to 1e6 until 1e99. Then 1e99 and 1e100 are one power apart before the 1e3 steps resume.
        /// </summary>
        private string getDirtAsStringForAnnounce(double dirtOverall)
    {
        string formattedDirt = string.Empty;

        if (dirtOverall >= 1e+133)
        {
            formattedDirt = ((dirtOverall / 1e+133).ToString("n2") + "dg");
        }
        else if (dirtOverall >= 1e+130) //ng
        {
            formattedDirt = ((dirtOverall / 1e+130).ToString("n2") + "ng");

        }
        else if (dirtOverall >= 1e+127) //og
        {
            formattedDirt = ((dirtOverall / 1e+127).ToString("n2") + "og");

        }
        else if (dirtOverall >= 1e+124) //sptg
        {
            formattedDirt = ((dirtOverall / 1e+124).ToString("n2") + "sptg");

        }
        else if (dirtOverall >= 1e+121) //sg
        {
            formattedDirt = ((dirtOverall / 1e+121).ToString("n2") + "sg");

        }
        else if (dirtOverall >= 1e+118) //qntg
        {
            formattedDirt = ((dirtOverall / 1e+118).ToString("n2") + "qntg");

        }
        else if (dirtOverall >= 1e+115) //qg
        {
            formattedDirt = ((dirtOverall / 1e+115).ToString("n2") + "qg");

        }
        else if (dirtOverall >= 1e+112) //trg
        {
            formattedDirt = ((dirtOverall / 1e+112).ToString("n2") + "trg");

        }
        else if (dirtOverall >= 1e+109) //bg
        {
            formattedDirt = ((dirtOverall / 1e+109).ToString("n2") + "bg");

        }
        else if (dirtOverall >= 1e+106) // mg 
        {
            formattedDirt = ((dirtOverall / 1e+106).ToString("n2") + "mg");

        }
        else if (dirtOverall >= 1e+103)
        {
            formattedDirt = ((dirtOverall / 1e+103).ToString("n2") + "tg");

        }

        else if (dirtOverall >= 1e+100)
        {
            formattedDirt = ((dirtOverall / 1e+100).ToString("n2") + "g");

        }
        else if (dirtOverall >= 1e+99)
        {
            formattedDirt = ((dirtOverall / 1e+99).ToString("n2") + "ddv");

        }
        else if (dirtOverall >= 1e+93)
        {
            formattedDirt = ((dirtOverall / 1e+93).ToString("n2") + "dv");

        }
        else if (dirtOverall >= 1e+87)
        {
            formattedDirt = ((dirtOverall / 1e+87).ToString("n2") + "ov");

        }
        else if (dirtOverall >= 1e+81)
        {
            formattedDirt = ((dirtOverall / 1e+81).ToString("n2") + "sv");

        }
        else if (dirtOverall >= 1e+75)
        {
            formattedDirt = ((dirtOverall / 1e+75).ToString("n2") + "qv");

        }
        else if (dirtOverall >= 1e+69)
        {
            formattedDirt = ((dirtOverall / 1e+69).ToString("n2") + "mv");

        }
        else if (dirtOverall >= 1e+63)
        {
            formattedDirt = ((dirtOverall / 1e+63).ToString("n2") + "v");

        }
        else if (dirtOverall >= 1e+60)
        {
            formattedDirt = ((dirtOverall / 1e+60).ToString("F2") + "nd");
        }
        else if (dirtOverall >= 1e+57)
        {
            formattedDirt = ((dirtOverall / 1e+57).ToString("F2") + "od");
        }
        else if (dirtOverall >= 1e+54)
        {
            formattedDirt = ((dirtOverall / 1e+54).ToString("F2") + "snd");
        }
        else if (dirtOverall >= 1e+51)
        {
            formattedDirt = ((dirtOverall / 1e+51).ToString("F2") + "sd");
        }
        else if (dirtOverall >= 1e+48)
        {
            formattedDirt = ((dirtOverall / 1e+48).ToString("F2") + "qnd");
        }
        else if (dirtOverall >= 1e+45)
        {
            formattedDirt = ((dirtOverall / 1e+45).ToString("F2") + "qd");
        }
        else if (dirtOverall >= 1e+42)
        {
            formattedDirt = ((dirtOverall / 1e+42).ToString("F2") + "td");
        }
        else if (dirtOverall >= 1e+39)
        {
            formattedDirt = ((dirtOverall / 1e+39).ToString("F2") + "dd");
        }
        else if (dirtOverall >= 1e+36)
        {
            formattedDirt = ((dirtOverall / 1e+36).ToString("F2") + "ud");
        }
        else if (dirtOverall >= 1e+33)
        {
            formattedDirt = ((dirtOverall / 1e+33).ToString("F2") + "d");
        }
        else if (dirtOverall >= 1e+30)
        {
            formattedDirt = ((dirtOverall / 1e+30).ToString("F2") + "n");
        }
        else if (dirtOverall >= 1e+27)
        {
            formattedDirt = ((dirtOverall / 1e+27).ToString("F2") + "oct");
        }
        else if (dirtOverall >= 1e+24)
        {
            formattedDirt = ((dirtOverall / 1e+24).ToString("F2") + "spt");
        }
        else if (dirtOverall >= 1e+21)
        {
            formattedDirt = ((dirtOverall / 1e+21).ToString("F2") + "s");
        }
        else if (dirtOverall >= 1e+18)
        {
            formattedDirt = ((dirtOverall / 1e+18).ToString("F2") + "qnt");
        }
        else if (dirtOverall >= 1e+15)
        {
            formattedDirt = ((dirtOverall / 1e+15).ToString("F2") + "q");
        }
        else if (dirtOverall >= 1000000000000)
        {
            formattedDirt = ((dirtOverall / 1000000000000).ToString("F2") + "t");
        }
        else if (dirtOverall >= 1000000000)
        {
            formattedDirt = ((dirtOverall / 1000000000).ToString("F2") + "b");
        }
        else if (dirtOverall >= 1000000)
        {
            formattedDirt = ((dirtOverall / 1000000).ToString("F2") + "m");
        }
        else if (dirtOverall >= 1000)
        {
            formattedDirt = ((dirtOverall / 1000).ToString("F2") + "k");
        }
        else if(dirtOverall % 1 == 0)
        {
            formattedDirt = dirtOverall.ToString("n0");
        }
        else
        {
            formattedDirt = dirtOverall.ToString("n2");
        }

        return formattedDirt;
    }

    private void deliver()
    {
        // The popup text is set before playAnnounce so it shows this trip's amount.
        dirtCounter.setText("+" + getDirtAsStringForAnnounce(gnomeDirt));
        dirtCounter.playAnnounce();
        currentGC.addDirt(gnomeDirt);
        if (isSuper)
        {
            // The super gnome's visual swap is looked up on this object, while resetGnome uses the
            // currentSG reference.
            GetComponent<Super_Gnome>().setNoCarry();
        }
        else
        {
            carryDirt.enabled = false;
        }
    }

    public void resetGnome()
    {
        backwards = false;
        represents = 1;
        gnomeDirt = 0;
        // isSuper is read before it is cleared below, so the matching carry visuals are restored
        // for the next trip.
        if (isSuper)
        {
            currentSG.setCarry();
            currentSG.resetLayer();
        }
        else
        {
            carryDirt.enabled = true;
        }
        isSuper = false;
        gnomeActive = false;
        // Parking at (0, 5, 0) and deactivating matches what Attack_Dot and Ten_Percent_Announce
        // do when finished.
        transform.position = new Vector3(0, 5, 0);
        gameObject.SetActive(false);
    }
}
