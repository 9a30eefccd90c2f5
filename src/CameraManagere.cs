/*
 * Each frame, moves the camera to the position of the object tagged Player, clamped to a rectangle
 * set by the four limit fields, while keeping the camera's own z depth.
 */
using UnityEngine;

public class CameraManagere : MonoBehaviour
{
    public float rightLimit; //カメラが動ける右端
    public float leftlimit; //カメラが動ける左端
    public float topLimit; //カメラが動ける上端
    public float bottomLimit; //カメラが動ける下端

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //主人公を取得
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        //主人公が存在するならば
        if (player != null)
        {
            float playerX = player.transform.position.x;
            float playerY = player.transform.position.y;
            // Keep the camera's own z, since only x and y follow the player.
            float z = transform.position.z;

            //x座標が限界を超えるなら、右限界値を代入
            if (playerX > rightLimit)
            {
                // For example, with rightLimit 10 a player at x 12 leaves the camera at x 10,
                // while y still follows.
                playerX = rightLimit;
            }
            //x座標が限界を超えるなら、左限界値を代入
            else if(playerX < leftlimit)
            {
                playerX = leftlimit;
            }

            //y座標が上限界を超えるなら、上限界値を代入
            if (playerY > topLimit)
            {
                playerY = topLimit;
            }
            else if (playerY < bottomLimit)
            {
                playerY = bottomLimit;
            }

            //カメラ視点をプレイヤーの位置に変更
            transform.position = new Vector3(playerX, playerY, z);
        }
    }

}
