/*
 * Spawns copies of bubble at this object's position on a timer, pushes each with a one-off impulse
 * and destroys it after deleteTime seconds.
 */
using UnityEngine;

public class GateController : MonoBehaviour
{
    public GameObject bubble;
    [SerializeField] float bubSpeedX = 0.05f;
    [SerializeField] float bubSpeedY = 1.5f;
    public float delayTime;
    public float firstTime;
    public float deleteTime;
    private float timer;
    public bool ready;

    // Start is called before the first frame update
    void Start()
    {
        // Starting at firstTime lets the first bubble come sooner or later than the regular
        // delayTime gap.
        timer = firstTime;
    }

    // Update is called once per frame
    void Update()
    {
        // Spawning runs while playing, or at any time when ready is set.
        if (PlayerController.gameState != "playing" && !ready)
        {
            return;
        }

        if (timer > delayTime)
        {
            GameObject newBub = Instantiate(bubble, this.gameObject.transform.position, Quaternion.identity);
            Rigidbody2D bubbleRb = newBub.GetComponent<Rigidbody2D>();
            Vector2 bubbleVec = new Vector2(bubSpeedX, bubSpeedY);
            bubbleRb.AddForce(bubbleVec, ForceMode2D.Impulse);
            Destroy(newBub, deleteTime);
            timer = 0;
        }

        timer += Time.deltaTime;
    }
}
