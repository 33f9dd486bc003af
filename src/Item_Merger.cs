/*
 * Plays the item merge animation with the five menu buttons locked, and applies a robot colour
 * through the item manager. disablebuttons runs before the trigger, and only enableButtons unlocks
 * the buttons again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_Merger : MonoBehaviour {
    public Animator itemAnimator;
    int itemMergeHash;
    /// <summary>
    /// 0 selects the green robot. Any other value selects red.
    /// </summary>
    public int robotColour;
    public Item_Manager currentIM;
    public Extras_Manager currentEM;

    public Button button1, button2, button3, button4, button5;
    private void Start()
    {
        itemMergeHash = Animator.StringToHash("Merge");
    }
    public void doAnimation()
    {
        disablebuttons();
        itemAnimator.SetTrigger(itemMergeHash);
    }
    /// <summary>
    /// robotColour 0 picks green and any other value picks red. The flag passed on is true when a
    /// skin other than none was active before activateNoSkin was called.
    /// </summary>
    public void doRobotColour()
    {
        // Runs before the skin check, so the flag passed to doGreenRobot or doRedRobot depends on
        // what currentActiveSkin holds after activateNoSkin.
        currentEM.activateNoSkin();
        if (robotColour == 0)
        {
            if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
            {
                currentIM.doGreenRobot(false);
            } else
            {
                currentIM.doGreenRobot(true);
            }
            
        } else
        {
            if (currentEM.currentSave.currentActiveSkin == Extras_Manager.activeSkin.none)
            {
                currentIM.doRedRobot(false);
            }
            else
            {
                currentIM.doRedRobot(true);
            }
        }
    }
    public void enableButtons()
    {
        button1.interactable = true;
        button2.interactable = true;
        button3.interactable = true;
        button4.interactable = true;
        button5.interactable = true;
    }
    void disablebuttons()
    {
        button1.interactable = false;
        button2.interactable = false;
        button3.interactable = false;
        button4.interactable = false;
        button5.interactable = false;
    }
}
