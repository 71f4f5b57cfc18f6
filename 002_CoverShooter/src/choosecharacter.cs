using UnityEngine;

/// <summary>
/// Randomly shows one character and one outfit; both arrays must be non-empty or the indexing
/// throws.
/// </summary>
public class choosecharacter : MonoBehaviour
{
    public GameObject[] characters;
     public GameObject[] cloats;
    // Start is called before the first frame update
    void Start()
    {
        int x = Random.Range(0,characters.Length);
        int y = Random.Range(0, cloats.Length);
        
        for (int i = 0; i < characters.Length; i++)
        {
            Debug.Log(i);

            characters[i].SetActive(false);
         
        }
        characters[x].SetActive(true);

        for (int i = 0; i < cloats.Length; i++)
        {
            cloats[i].SetActive(false);
        }
        cloats[y].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
