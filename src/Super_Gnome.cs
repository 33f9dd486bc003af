/*
 * Swaps which of two renderers is visible, the object's own or the carry renderer, and moves the
 * carry sprite's sorting order between -7 and 0.
 */
using UnityEngine;

public class Super_Gnome : MonoBehaviour
{
    public Renderer carry;

    public void setCarry()
    {
        GetComponent<Renderer>().enabled = false;
        carry.enabled = true;
    }
    public void setNoCarry()
    {
        GetComponent<Renderer>().enabled = true;
        carry.enabled = false;
    }

    public void setLayer()
    {
        carry.GetComponent<SpriteRenderer>().sortingOrder = -7;
    }

    public void resetLayer()
    {
        carry.GetComponent<SpriteRenderer>().sortingOrder = 0;
    }
}
