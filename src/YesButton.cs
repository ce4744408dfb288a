/*
 * Handles the Yes button of the message window. A click sets the shared ClickButton and Yes_or_No
 * flags that GetBucket waits on, and re-arms the one-time keyboard selection.
 */
using UnityEngine;
using UnityEngine.UI;


public class YesButton : MonoBehaviour
{
    static YesButton instance = null;
    [SerializeField]  private RawImage backGround;
    [SerializeField]  private Text messageText;
    public static bool Yes_or_No;
    /// <summary>
    /// Static, so one flag covers every YesButton instance.
    /// </summary>
    public static bool oneShotPlay=true;

    private void Update()
    {
        //　選択した状態でキー入力のボタンをもう一回入力した時にバグがるので、キー入力のボタンはWindowが開くたびに１回だけ選択状態にする
        if(oneShotPlay)
        {
            oneShotPlay=false;
            gameObject.GetComponent<Button>().Select();
        }
    }
    public void OnClickYes()
    {
        oneShotPlay=true;
        ItemCount.ClickButton=true;
        MessageWindowManager.Yes_or_No=true;
    }
}
