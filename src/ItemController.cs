using UnityEngine;

/// <summary>
/// GameManager reads itemNumber on pickup. Only 1, 2 and 3 add to a score.
/// </summary>
public class ItemController : MonoBehaviour
{
    //アイテムを識別するための自然数
    public int itemNumber;

    // Start is called before the first frame update
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }
}
