/*
 * Moves a camera each frame. Normally it follows the player's x and z at height yy; in big-map
 * mode it sits above the origin at height yymax. Keys 1 and 2, read through CF2Input, or the two
 * public methods switch the mode. scaneManager assigns Player in its Awake.
 */
using ControlFreak2;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public GameObject Player;
    public GameObject Camera;
    public float yymax=300;
    public float yy=100;
    public bool Bigmap;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (!Bigmap)
        {
            Camera.transform.position = new Vector3(Player.transform.position.x, yy, Player.transform.position.z);
        }
        else
        {
            Camera.transform.position = new Vector3(0, yymax,0);
        }
        if (CF2Input.GetKey(KeyCode.Alpha1))
        { 
            Mapopen();
        }
        if (CF2Input.GetKey(KeyCode.Alpha2))
        {
            Mapclose();
        }
    }

    public void Mapopen() 
    {
        Bigmap = true;
    }

    public void Mapclose()
    {
        Bigmap = false;
    }
}
