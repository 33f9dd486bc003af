/*
 * Holds an assignable font and a public doIt method with an empty body.
 */
using UnityEngine;


public class Test : MonoBehaviour
{
    public Font testFont;
    

    public void doIt()
    {
    }
}
