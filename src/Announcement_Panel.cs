/*
 * Shows queued text messages one at a time on an animated panel. addAnnouncement appends messages,
 * skipping one identical to the last queued entry. Update starts the doAnnounce coroutine whenever
 * the panel is idle, and the announcing flag keeps a second run from starting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Announcement_Panel : MonoBehaviour
{
    public Animator announcePanelAnimator;
    bool announcing;
    public Text announceText;
    public List<string> announceQueue = new List<string>();

    public void addAnnouncement(string t)
    {
        if (announceQueue.Count != 0)
        {
            // Only consecutive duplicates are dropped. The same text can still appear again after
            // a different message.
            if (t != announceQueue[announceQueue.Count - 1])
            {
                announceQueue.Add(t);
            }
        }
        else
            announceQueue.Add(t);
    }

    void Update()
    {
        if (!announcing)
        {
            if (announceQueue.Count > 0)
            {
                announcing = true;
                StartCoroutine(doAnnounce());
            }
        }
    }

    /// <summary>
    /// Each message is shown for about 1.1 s. The panel is then hidden, and the coroutine waits
    /// about 0.1 s more before the next message can start.
    /// </summary>
    IEnumerator doAnnounce()
    {
        float i = 0;
        announceText.text = announceQueue[0];
        announcePanelAnimator.SetInteger("Showing", 1);
        while (i < 1.1f)
        {
            i += Time.deltaTime;
            yield return null;
        }
        // Remove takes the first matching entry, which is the entry at index 0.
        announceQueue.Remove(announceQueue[0]);
        announcePanelAnimator.SetInteger("Showing", 0);
        while (i < 1.2f)
        {
            i += Time.deltaTime;
            yield return null;
        }
        announcing = false;
    }
}
