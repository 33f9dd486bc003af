/*
 * Shows a text label for about one second: set the string with setText, then playAnnounce enables
 * the text, and a coroutine disables it once summed deltaTime reaches 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Gnome_Announce : MonoBehaviour
{
    public Text currentText;
    public void setText(string s)
    {
        currentText.text = s;
    }

    public void playAnnounce()
    {
        StartCoroutine(textShowDelay());
    }

    private IEnumerator textShowDelay()
    {
        float elapsedTime = 0f;
        currentText.enabled = true;
        while(elapsedTime < 1)
        {
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        currentText.enabled = false;
    }

}
