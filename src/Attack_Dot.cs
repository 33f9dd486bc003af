/*
 * Calling setDot hides the object after 0.3 seconds, first parking it at (0, 5, 0).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack_Dot : MonoBehaviour
{
    public void setDot()
    {
        StartCoroutine(destoryDot());
    }

    private IEnumerator destoryDot()
    {
        yield return new WaitForSeconds(0.3f);
        transform.position = new Vector3(0, 5, 0);
        gameObject.SetActive(false);
    }


}
