/*
 * Each frame during play, slides the object along x at moveX units per second and, once it passes
 * limit, puts it back at startPosX, so it loops over the same stretch.
 */
using UnityEngine;

public class FishMove : MonoBehaviour
{
    public float limit;
    public float moveX;
    public float startPosX;
    public bool right;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerController.gameState != "playing")
        {
            return;
        }

        transform.Translate(moveX*Time.deltaTime, 0f, 0f);

        // right picks the test: when true it resets as x rises above limit, when false as x falls
        // below it.
        if (right)
        {
           if(this.transform.position.x > limit)
            {
                //遊んでいる部分から後ろに下げる
                this.transform.position = new Vector3(startPosX, transform.position.y, transform.position.z);
            }
        }
        else
        {
            if (this.transform.position.x < limit)
            {
                //遊んでいる部分から前に出す
                this.transform.position = new Vector3(startPosX, transform.position.y,transform.position.z);
            }
        }
    }
}
