/*
 * Button handler that records a No answer and sets ItemCount.ClickButton, which lets waiting
 * coroutines continue and MessageWindowManager close the yes/no panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoButton : MonoBehaviour
{
    private static NoButton instance;

    [SerializeField]
    private RawImage backGround;
    [SerializeField]
    private Text messageText;
    [SerializeField]
    private Button Yes;
    [SerializeField]
    private Button No;
    public void OnClickNo()
    {
        YesButton.oneShotPlay = true;
        ItemCount.ClickButton = true;
        MessageWindowManager.Yes_or_No = false;
    }
}
