using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a UI label placed just above a character every frame.
/// </summary>
public class Follow_Character : MonoBehaviour
{
    public Transform chatacterTransform;
    public RectTransform textTransform;

    Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        // 0.42 world units straight above the character's pivot.
        offset = new Vector3(0f, 0.42f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        // Runs each frame, so the label follows any movement, including movement made earlier in
        // the same frame.
        textTransform.position = chatacterTransform.position + offset;
    }
}
