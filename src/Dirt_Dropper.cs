/*
 * Keeps a pool of ten dirt drops made from one prefab at Start and hands them out in a loop each
 * time drop is called, at most once per 0.1 seconds. The setDropperTo methods swap the sprite on
 * every pooled drop for a scene theme. Each runs as a coroutine that waits one frame at a time
 * until the pool holds ten drops, so it can be called before Start has filled the list. spawnDirt
 * acts only after dirtPoolCreated is set, and dirtPoolCount marks which drop goes next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Dirt_Dropper : MonoBehaviour
{
    [Serializable]
    public struct dirtToDrop
    {
        public GameObject dirtObj;
        public SpriteRenderer dirtRenderer;
    }
    public GameObject dirt;
    /// <summary>
    /// Index of the next drop to hand out; it stays between 0 and the pool size minus one.
    /// </summary>
    int dirtPoolCount;

    public List<Dirt_Drop> dirtPool = new List<Dirt_Drop>();
    public Sprite moonDirt; 
    public Sprite underwaterDirt;
    public Sprite sunDirt; 
    public Dirt_Drop currentDrop;

    public bool dirtPoolCreated = false;

    /// <summary>
    /// Cleared by drop and set again by dirtCD, so calls made during the cooldown are ignored.
    /// </summary>
    bool canDrop = true;

    void Start()
    {
        createDirtPool();
    }
    public void setDropperToMoon()
    {
        StartCoroutine(waitForDirtPoolMoon());    
    }
    IEnumerator waitForDirtPoolMoon() 
    {
        // Checks for exactly ten, the count createDirtPool adds; a pool of any other size would
        // leave this loop waiting forever.
        while (dirtPool.Count != 10)
        {
            yield return null;
        }
        for (int i = 0; i < dirtPool.Count; i++)
        {
            dirtPool[i].currentDTD.dirtRenderer.sprite = moonDirt;
        }
    }
    public void setDropperToUnderwater()
    {
        StartCoroutine(waitForDirtPoolUnderwater());
    }
    IEnumerator waitForDirtPoolUnderwater()
    {
        while (dirtPool.Count != 10)
        {
            yield return null;
        }
        for (int i = 0; i < dirtPool.Count; i++)
        {
            dirtPool[i].currentDTD.dirtRenderer.sprite = underwaterDirt;
        }
    }
    public void setDropperToDimension()
    {
        StartCoroutine(waitForDirtPoolDimension());
    }
    IEnumerator waitForDirtPoolDimension()
    {
        while (dirtPool.Count != 10)
        {
            yield return null;
        }
        for (int i = 0; i < dirtPool.Count; i++)
        {
            dirtPool[i].currentDTD.dirtRenderer.sprite = underwaterDirt;
        }
    }
    public void setDropperToSun()
    {
        StartCoroutine(waitForDirtPoolSun());
    }
    IEnumerator waitForDirtPoolSun()
    {
        while (dirtPool.Count != 10)
        {
            yield return null;
        }
        for (int i = 0; i < dirtPool.Count; i++)
        {
            dirtPool[i].currentDTD.dirtRenderer.sprite = sunDirt;
        }
    }

    /// <summary>
    /// Makes the ten drops that spawnDirt takes in turn; each one hides itself in its own Start.
    /// </summary>
    void createDirtPool()
    {
        for (int i = 0; i < 10; i++)
        {
            dirtPool.Add(Instantiate(dirt, transform.position, Quaternion.identity).GetComponent<Dirt_Drop>());
        }
        dirtPoolCreated = true;
    }


    /// <summary>
    /// The first call spawns a drop and starts a 0.1 second cooldown; later calls do nothing until
    /// dirtCD ends.
    /// </summary>
    public void drop() 
    {
        if (canDrop)
        {
            spawnDirt();


            canDrop = false;

            StartCoroutine(dirtCD());
        }
    }   

    /// <summary>
    /// Shows the next drop of the pool and lets it fall, going round the ten in order.
    /// </summary>
    void spawnDirt() 
    {
        if (dirtPoolCreated)
        {
            currentDrop = dirtPool[dirtPoolCount];
            currentDrop.setGameObject(true);
            currentDrop.doDrop();
            // Wraps after the last drop: with ten drops, index 9 goes back to 0, so the eleventh
            // call reuses the first drop.
            if (dirtPoolCount + 1 >= dirtPool.Count)
            {
                dirtPoolCount = 0;
            }
            else
            {
                dirtPoolCount += 1;
            }
        }
    }

    IEnumerator dirtCD()
    {
        yield return new WaitForSeconds(0.1f);
        canDrop = true;
    }
}
