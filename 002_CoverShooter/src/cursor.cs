using UnityEngine;

/// <summary>
/// Unlocks and shows the cursor when the scene starts.
/// </summary>
public class cursor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;

    }

   
}
