/*
 * Runs one timed round: it shows the start image, switches the shared gameState to playing after
 * 1.5 seconds, then each frame turns the item number the player last touched into a score, a count
 * label and a message, and counts down gameTime. When the countdown reaches zero it shows the
 * time-up image and next button and sets gameState to gameStop, which halts its own Update and the
 * other scripts that check for playing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    private GameObject Player;
    //拾ったアイテムを取得する
    private PlayerController playerCtr;

    //ステータスの変更
    public GameObject mainImage; //ステータスを表示する背景
    public Sprite gameStartImage; //開始時の背景
    public Sprite timeUpImage; //終了時の背景

    public GameObject nextButton; //ゲーム終了時に現れるボタン

    //表示するテキスト
    public Text NavText; //＜ナビゲーション＞に表示するテキスト

    //スコアのテキストとスコアを保存するための変数
    public Text petText;
    public Text rejiText;
    public Text itoText;

    //制限時間についてのテキストと保存する変数
    public Text timerText;
    /// <summary>
    /// Round length in seconds; its fractional part is dropped in the countdown.
    /// </summary>
    public float gameTime;
    private float timer; //カウントアップ
    private int displaytimer; //タイマー　表示用

    // Start is called before the first frame update
    void Start()
    {
        //背景を開始時のイメージにする
        mainImage.SetActive(true);
        //1.5秒遅らせる
        Invoke("DeleteImage", 1.5f);

        //主人公を取得
        Player = GameObject.FindGameObjectWithTag("Player");
        //主人公よりステータスを取得
        playerCtr = Player.GetComponent<PlayerController>();

        //タイマーは初めに0
        timer = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(PlayerController.gameState != "playing")
        {
            return;
        }

        //Itemが0でない　かつ　playerctrが空でない
        if(playerCtr != null)
        {
            // getItem is set by the player's trigger handler and cleared here after one use, so
            // each pickup counts once; numbers other than 1 to 3 are cleared without scoring.
            if(playerCtr.getItem != 0)
            {
                switch (playerCtr.getItem)
                {

                    case 1: //pet
                        playerCtr.petScore += 1;
                        petText.text = "" + playerCtr.petScore;
                        NavText.text = "海ごみの約７割をペットボトルなどプラスチックが占めているよ。プラスチックは自然分解されないため、半永久的に残り続け、魚や海鳥が小さなプラスチックを飲み込んでしまうなどして海の生物を傷つけているんだ。";
                        break;
                    case 2: //レジ袋
                        playerCtr.rejiScore +=1;
                        rejiText.text = "" + playerCtr.rejiScore;
                        NavText.text = "石油由来の物質なので自然分解されないよ。海の生物の誤飲のほかに、海の底に堆積して環境を壊すなど、環境に大きな影響を与えているよ。皆の買い物のときはマイバッグを持参しよう";
                        break;
                    case 3: //糸
                        playerCtr.itoScore += 1;
                        itoText.text = "" + playerCtr.itoScore;
                        NavText.text = "化学繊維でできているため自然分解されることがないよ。釣りの最中に切れてしまった糸はいつまでも海中を漂い、海の生物に絡まったり、誤飲されたりして大きな被害を出してしまうんだ";
                        break;
                }

                //getItemを0にし、連続してスコアが入らないようにする
                playerCtr.getItem = 0;
            }
        }

        //ゲーム経過時間をはかる
        timer += Time.deltaTime;
        //もともと入力されていた秒数（gameTime）から経過時間を引く
        displaytimer = (int)gameTime - (int)timer;

        // Both values are truncated before subtracting; for example, gameTime 60 and timer 12.7
        // show 48, and the round ends once timer reaches 60.
        if(displaytimer <= 0)
        {
            //ゲーム終了時に背景を終了時のイメージにする
            mainImage.SetActive(true);
            nextButton.SetActive(true);
            mainImage.GetComponent<Image>().sprite = timeUpImage;

            PlayerController.gameState = "gameStop"; 

            //マイナス表記をやめる
            displaytimer = 0;
        }

        timerText.text = displaytimer.ToString();
    }

    //背景の削除
    private void DeleteImage()
    {
        mainImage.SetActive(false);
        // Play only begins here, after the start image is hidden.
        PlayerController.gameState = "playing";
    }
}
