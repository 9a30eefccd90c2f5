/*
 * Loads the scene named in nextSceneName when the VideoPlayer on this object reaches the end of
 * its clip, through the loopPointReached event subscribed in Start.
 */
using UnityEngine;
using UnityEngine.Video;

public class Video: MonoBehaviour
{
    public string nextSceneName;
    private VideoPlayer videoPlayer;


    void Start()
    {
        videoPlayer = GetComponent<VideoPlayer>();
        videoPlayer.loopPointReached += OnVideoEnd;

    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void OnVideoEnd(VideoPlayer vp)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(nextSceneName);
    }
}
