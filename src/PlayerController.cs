/*
 * Moves a Rigidbody2D by reading raw input axes in Update and changing velocity in FixedUpdate,
 * with gradual acceleration, braking and a slow downward drift, and flips the sprite by scale
 * sign. The static gameState string is shared with the other scripts and gates movement here.
 * Touching an Item trigger stores its number in getItem, which GameManager reads, scores and
 * resets to 0.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float speedX = 3.0f;
    public float speedY = 3.0f;
    public static string gameState;
    private Rigidbody2D rbody;
    private Vector3 playerScl;
    private float axisH;
    private float axisV;

    //拾ったアイテム
    public int petScore;
    public int rejiScore;
    public int itoScore;
    public int getItem;

    // Start is called before the first frame update
    void Start()
    {
        rbody = GetComponent<Rigidbody2D>();
        playerScl = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        //入力
        axisH = Input.GetAxisRaw("Horizontal");
        axisV = Input.GetAxisRaw("Vertical");
    }

    void FixedUpdate()
    {
       // Outside play the body is held still, with velocity and gravity at zero.
       if (gameState != "playing")
        {
            rbody.velocity = Vector3.zero;
            rbody.gravityScale = 0;
            return;
          
        }

        //横移動
        if (axisH != 0)
        {
            // Each physics step adds 0.075 times the input; with speedX 3 and full right input,
            // speed climbs from 0 to 3 in about 40 steps and is then held at 3.
            rbody.velocity = new Vector2(rbody.velocity.x + (axisH * 0.075f), rbody.velocity.y);
            if (rbody.velocity.x > 0)
            {
                if (rbody.velocity.x >= speedX) //X軸の速度が speedx以上　加速ストップ
                {
                    rbody.velocity = new Vector2(axisH * speedX, rbody.velocity.y);
                }
            }
            else if (rbody.velocity.x < 0)
            {
                if (rbody.velocity.x <= -speedX) //X軸の速度が-speedx以下　加速ストップ
                {
                    rbody.velocity = new Vector2(axisH * speedX, rbody.velocity.y);
                }
            }
        }

        //自然減速
        if (axisH == 0)
        {
            //左向き
            if (transform.localScale.x > 0)
            {
                // With no horizontal input, the sign of the scale, set by the last input, picks
                // the braking direction; speed moves 0.015 per step toward zero and is set to
                // exactly 0 once it crosses.
                rbody.velocity = new Vector2(rbody.velocity.x - 0.015f, rbody.velocity.y);
                if (rbody.velocity.x <= 0)
                {
                    rbody.velocity = new Vector2(0, rbody.velocity.y);
                }
            }
            //右向き
            if (transform.localScale.x < 0)
            {
                rbody.velocity = new Vector2(rbody.velocity.x + 0.015f, rbody.velocity.y);
                if (rbody.velocity.x >= 0)
                {
                    rbody.velocity = new Vector2(0, rbody.velocity.y);
                }
            }
        }

        //縦移動
        if(axisV != 0)
        {
            rbody.velocity = new Vector2(rbody.velocity.x, rbody.velocity.y + (axisV * 0.075f));
            if (axisV > 0)
            {
                if(rbody.velocity.y >= speedY)
                {
                    rbody.velocity = new Vector2(rbody.velocity.x, axisV * speedY);
                }
            }
            else if(axisV < 0)
            {
                if(rbody.velocity.y <= -speedY)
                {
                    rbody.velocity = new Vector2(rbody.velocity.x, axisV * speedY);
                }
            }
        }

        if(axisV == 0)
        {
            // With no vertical input the body sinks, losing 0.015 of y velocity per step, but
            // never faster than speedY downward.
            rbody.velocity = new Vector2(rbody.velocity.x, rbody.velocity.y - 0.015f);
            //↓downに向かう速度が大きすぎる
            if(rbody.velocity.y < -speedY)
            {
                rbody.velocity = new Vector2(rbody.velocity.x, -speedY);
            }
        }

        //キャラクターの向きを変える
        if (axisH > 0)
        {
            // playerScl is the scale captured in Start, so flipping only negates x and never
            // compounds.
            transform.localScale = playerScl;
        }
        else if (axisH < 0)
        {
            transform.localScale = new Vector2(-playerScl.x, playerScl.y);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Item")
        {
            ItemController item = collision.GetComponent<ItemController>();
            // Only the number is kept; GameManager turns it into a score on its next playing
            // frame.
            getItem = item.itemNumber;
            Destroy(collision.gameObject);
        }
    }
}
