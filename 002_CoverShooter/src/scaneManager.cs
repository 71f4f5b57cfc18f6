/*
 * Runs the match intro. Awake applies the saved "PlayerClothes" material and points the map camera
 * and third-person camera at Player. The plane then flies along z from startposition, carrying the
 * player until a jump by key P, by the parachute button or automatically near endposition. Falling
 * below showground shows the ground, and falling below spownenemies starts SpawnEnemies once.
 * Parachut removes the intro camera, enables input and shows the gun-lock panel.
 */
using System.Collections.Generic;
using UnityEngine;
 using CoverShooter;
   
    
   




public class scaneManager : MonoBehaviour
{
    bool returnn;
    MapManager mapManager;
    ThirdPersonCamera thirdPersonCamera;
    public GameObject[] Players;
    bool battleStarted;
    public GameObject ground;
    public GameObject  camera;
    SpawnEnemies spawnEnemies;
    public GameObject Plane;
    public GameObject Player;
    public GameObject ButtonParachut;
    public SkinnedMeshRenderer Clothes;
    public bool isfly;
    public GameObject input;
    public float showground = 30;
    public float spownenemies = 20;
    public float showparashut = -100;
    public float planehight = 100;
    public float startposition = -200;
    public float endposition = 160;
    public float speed = 1;
    public  List<Material> playerClothes;
    public GameObject LockGun;

    private void Awake()
    {
        
        // Renderer.materials returns a copy, so slot 0 is replaced in the copy and the whole array
        // is assigned back.
        Material[] materials = Clothes.materials;
        // The index comes from the shop purchase and defaults to 0, so playerClothes needs an
        // entry at that index.
        materials[0] = playerClothes[PlayerPrefs.GetInt("PlayerClothes", 0)];
        Clothes.materials = materials;
        mapManager = FindObjectOfType<MapManager>();
        mapManager.Player = Player;
        thirdPersonCamera= FindObjectOfType<ThirdPersonCamera>();
        thirdPersonCamera.Target = Player.GetComponent<CharacterMotor>();


    }
    void Start()
    {
       

        input.SetActive(false);
        ButtonParachut.SetActive(false);
        spawnEnemies = FindObjectOfType<SpawnEnemies>();
        Plane.transform.position = new Vector3(17, planehight, startposition);
        
        Player.SetActive(false);
        Plane.SetActive(true);
        ground.SetActive(false);



    }
    // Update is called once per frame
    void Update()
    {
        if (Player.transform.position.y <= showground && !battleStarted)
        {
            ground.SetActive(true);
        }

        // battleStarted stops the spawn from starting again after landing.
        if (Player.transform.position.y <= spownenemies && !battleStarted)
        {
            
            spawnEnemies.StartBattle();
            battleStarted = true;
        }


        Plane.transform.Translate(0, 0, speed * Time.deltaTime);
        if (ControlFreak2.CF2Input.GetKey(KeyCode.P) && !isfly)
        {
            Parachut();
        }

        // The parachute button appears once the plane passes showparashut and stays until the
        // player jumps.
        if ( Plane.transform.position.z > showparashut && !isfly)
        {

            ButtonParachut.SetActive(true);
        }

        if (Plane.transform.position.z > 1000)
        {
            Plane.SetActive(false);
        }
        
        // While the plane's z is at most endposition, the hidden player is carried along with it.
        // Example: with endposition 160, the jump is forced when z is between 159 and 160.
        if (Plane.transform.position.z <= endposition && !isfly)
        {
            Player.transform.position = Plane.transform.position;
        
            if (Plane.transform.position.z >= endposition - 1 && !isfly)
            {
                Parachut();
            }
        }

       

    }

    public void Parachut() 
    {
        Destroy(camera);
        input.SetActive(true);
        Player.transform.position = Plane.transform.position;
        ButtonParachut.SetActive(false);
        Player.SetActive(true);
        isfly = true;
        AndroidTool.single.Ad2Func();
        LockGun.SetActive(true);
    }

    
}
