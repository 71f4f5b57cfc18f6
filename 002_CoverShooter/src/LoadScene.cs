/*
 * Shows a loading panel and loads a scene by name in the background. Each frame it copies the
 * operation's progress into a text label and a slider until loading finishes. GameManager calls
 * LoadButton to load its maps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour
{ 
    public Text m_Text;
    public GameObject panelLoadind;

    public Slider scrollbar;
 
    void Start()
    {
        
    }

    public void LoadButton(string scene)
    {
        panelLoadind.SetActive(true);
        StartCoroutine(LoadSceneProgress(scene));
    }

    IEnumerator LoadSceneProgress(string scene)
    {
        AsyncOperation loadingOperation = SceneManager.LoadSceneAsync(scene);
        loadingOperation.allowSceneActivation = false;
        Debug.Log("Pro :" + loadingOperation.progress);
        while (!loadingOperation.isDone)
        {
            m_Text.text = "Loading progress: " + (loadingOperation.progress * 100) + "%";
            scrollbar.value = loadingOperation.progress;
                // When the load is still in progress, output the Text and progress bar
            loadingOperation.allowSceneActivation = true;
           yield return null;
        }
    }
  
}
