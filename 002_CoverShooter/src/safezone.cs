/*
 * Shrinks the safe zone in stages. Each frame the local scale lerps toward targetRing's scale, and
 * a 30 s countdown runs once startcounting is set. With 20 s left, the next ring marker appears,
 * the label turns red and the siren plays. At zero the next ring becomes the target and the timer
 * restarts; the first time, the game also pauses on TimePanel until Close is called.
 */
using UnityEngine;
using UnityEngine.UI;


public class safezone : MonoBehaviour
{


    bool startaudio;
    public AudioSource audiosiren;
    int nextRing = 0;
    public bool startcounting;
    Transform targetRing ;
    public GameObject TimePanel;
    public Transform[]transformtone;
    public float speed;
    public float times;
    public Text text;
    int timeJishi;
    // Start is called before the first frame update
    void Start()
    {
        times = 30; 
        targetRing = gameObject.transform;

    }
    

    // Update is called once per frame
    void Update()
    {

        // A constant fraction per frame approaches the target ever more slowly, so the shrink rate
        // depends on the frame rate.
        this.transform.localScale =Vector3.Lerp(transform.localScale,targetRing.localScale,speed);
        if (startcounting && times>0)
        {
            times -=  Time.deltaTime;
            float minutes= times / 60;
            text.text = ((int)minutes % 60).ToString("00") + ":" + ((int)times % 60).ToString("00");
        }
        if (times <= 0 && nextRing < transformtone.Length)
         { 
            timeJishi++;
            // Only the first ring change before Close pauses the game and shows the panel, because
            // only Close resets the counter.
            if (timeJishi <= 1)
            {
                Time.timeScale = 0;
                AndroidTool.single.Ad2Func();
                TimePanel.SetActive(true);
            }
            
            targetRing = transformtone[nextRing];
            nextRing++;
            times = 30;
            transformtone[nextRing - 1].gameObject.SetActive(false);
            
            
        }

         if (startcounting && times <= 20 && !startaudio && nextRing < transformtone.Length)
         {
            transformtone[nextRing].gameObject.SetActive(true);
            text.color = Color.red;
            startaudio = true;
            audiosiren.Play();
 

          }
          else if (times > 20 && startaudio)
          {
            transformtone[nextRing-1].gameObject.SetActive(false);
            audiosiren.Stop();
            startaudio = false;
            text.color= Color.black;


        }
        // The label is cleared once every ring has been used.
        if (nextRing == transformtone.Length)
        {
            text.text = "";
        }
    }

    public void Close()
    {
        Time.timeScale = 1;
        timeJishi = 0;
        TimePanel.SetActive(false);
    }
}
