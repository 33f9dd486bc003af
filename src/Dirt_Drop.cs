/*
 * A single falling dirt piece. On Start it registers its object and renderer with its Dirt_Dropper
 * entry and hides itself. Each doDrop then slides it 0.9 units down from y = 5 while it spins, and
 * hides it again at the bottom.
 */
using UnityEngine;
using System.Collections;

/* 
 *  The class of each individual dirt pile drop
 *  
 */

public class Dirt_Drop : MonoBehaviour {
    bool isActive;
    public Dirt_Dropper.dirtToDrop currentDTD;
    Vector3 endPos;
    float rotateZ;

    void Start()
    {
        transform.position = new Vector3(0, 5f);
        // The integer Range excludes its upper bound, so the per-frame spin is a whole number of
        // degrees from -3 to 2.
        rotateZ = UnityEngine.Random.Range(-3, 3);
        endPos = transform.position - new Vector3(0, 0.9f, 0);

        currentDTD.dirtObj = gameObject;
        currentDTD.dirtRenderer = GetComponent<SpriteRenderer>();
        gameObject.SetActive(false);
    }

    public void doDrop()
    {
        // A drop still falling is stopped and set back to the top, so only one fall runs.
        if (isActive == true)
        {
            isActive = false;
            StopAllCoroutines();
            transform.position = new Vector3(0, 5);
        }
        // Unity starts coroutines only on active objects, so the object must be shown first, for
        // example through setGameObject(true).
        StartCoroutine(drop());
    }

    public void setGameObject(bool toSet)
    {
        if (currentDTD.dirtObj != null)
        {
            currentDTD.dirtObj.SetActive(toSet);
        }
    }

    IEnumerator drop()
    {
        isActive = true;
        while (transform.position.y - endPos.y > 0 && isActive == true)
        {
            // At 2 units per second, the 0.9-unit fall takes about 0.45 seconds. The spin is
            // applied per frame, so its speed follows the frame rate.
            transform.position = Vector3.MoveTowards(transform.position, endPos, Time.deltaTime * 2f);
            transform.Rotate(0, 0, rotateZ);
            yield return null;
        }
        isActive = false;
        transform.position = new Vector3(0, 5);
        gameObject.SetActive(false);
    }
}
