using UnityEngine;


public class ScreenManager : MonoBehaviour
{
    public GameObject Screen;
    public float moveSpeed;
    private Vector3 disPos;

    private bool goUp;

    // Start is called before the first frame update
    void Start()
    {
        // Sets the shared state to "ready", so gated scripts stay idle until something sets
        // "playing".
        PlayerController.gameState = "ready";
    }

    // Update is called once per frame
    void Update()
    {
 
        
    }
}
