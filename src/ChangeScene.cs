using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    [SerializeField] public string SceneName;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Loads SceneName, which must be a scene included in the build settings.
    /// </summary>
    public void Load()
    {

        SceneManager.LoadScene(SceneName);
    }
}
