/*
 * Keeps one message UI that persists across scene loads. Static Open/Close show and hide a plain
 * message, Open2/Close2 show and hide a yes/no panel, and the static alpha sets a black overlay's
 * transparency every frame. Other scripts call only the statics, which reach the UI through the
 * instance registered in Awake, so that Awake must run first. Update closes the plain message when
 * Jump is released and closes the yes/no panel whenever ItemCount.ClickButton is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageWindowManager : MonoBehaviour
{
    public static bool IsOpened { get; private set; } // { get; set; } 参照してるのか、してないのか
    // { get; private set; } get: 書き込んでいる値を持ってくる　set: 書き込むために使われている

    // 1人以上で使う場合はstaticをつけた方がいいかも
    private static MessageWindowManager instance;

    [SerializeField]
    private RawImage backGround;
    [SerializeField]
    private Text messageText;

    [SerializeField]
    private Image blackBack;

    // YesNo
    [SerializeField]
    private RawImage backGround2;
    [SerializeField]
    private Text messageText2;
    [SerializeField]
    private Button Yes;
    [SerializeField]
    private Button No;

    public static bool Yes_or_No = false;

    /// <summary>
    /// Static, so it survives scene loads; the stage scripts increment it, and the loader and
    /// start-stage scripts choose scenes and messages by it.
    /// </summary>
    public static int stageCount = 0; // vector3とかstringと同じように、先頭小文字で設定する

    /// <summary>
    /// Not clamped here; each PlusAlpha or MinusAlpha call moves it by 0.05, so 21 calls from 0
    /// reach about 1.05.
    /// </summary>
    public static float alpha = 0;
    private float red;
    private float green;
    private float blue;

    public static AudioSource OpenAudio;

    private void Awake()
    {
        // インスタンスが空じゃない場合
        // 現状、このクラスを呼んでいるのが２つあり、ともにa(インスタンス)に入り、それをisで呼んでいるのが、これが矛盾でこれが入った時にerrorが起こるのでdestroy 
        // インスタンスリターンは、if文に入っていなかったら実行されない、つまり今回はreturn
        if (instance != null)
        {
            // A later copy removes itself and returns before registering, so instance keeps
            // pointing at the first one across scene loads.
            Destroy(gameObject);
            return;
        }

        // インスタンス化
        instance = this;

        // シーン遷移で破壊しない
        DontDestroyOnLoad(this);    
        
        // 表示しないように
        Close();
    }

    // メッセージオープン（表示する文字が可変式）
    public static void Open(string message)
    {
        // staticなので self は付けられず、インスタンスを通して参照する
        instance.messageText.text = message;
        instance.backGround.gameObject.SetActive(true);
        IsOpened = true; // IsOpeneしたら trueにするで処理
    }

    // 2つめ
    // メッセージオープン（表示する文字が可変式）
    public static void Open2(string message)
    {
        instance.messageText2.text = message;
        // IsOpened is left unchanged here, so Jump does not close this panel; it stays up until
        // Close2.
        instance.backGround2.gameObject.SetActive(true);
        instance.Yes.gameObject.SetActive(true);
        instance.No.gameObject.SetActive(true);
    }

    // メッセージオフ
    public static void Close() // 自動で呼ばない限り、取り出す時はupdateで
    {
        instance.backGround.gameObject.SetActive(false);
        instance.messageText.text = "";
        IsOpened = false; // IsClosedしたら falseにするで処理
    }

    public static void MinusAlpha()
    {
        alpha -= 0.05f;
    }
    public static void PlusAlpha()
    {
        alpha += 0.05f;
    }

    // アイテムのYes Noの2択
    public static void Close2() // 自動で呼ばない限り、取り出す時はupdateで
    {
        instance.Yes.gameObject.SetActive(false);
        instance.No.gameObject.SetActive(false);
        instance.backGround2.gameObject.SetActive(false);
        instance.messageText2.text = "";
        IsOpened = false; // IsClosedしたら falseにするで処理
    }

    // Start is called before the first frame update
    void Start()
    {
        // アイテムのYes No
        instance.backGround2.gameObject.SetActive(false);
        instance.Yes.gameObject.SetActive(false);
        instance.No.gameObject.SetActive(false);
        // あらゆるfind
        red = blackBack.GetComponent<Image>().color.r;
        green = blackBack.GetComponent<Image>().color.g;
        blue = blackBack.GetComponent<Image>().color.b;
    }

    // Update is called once per frame
    void Update()
    {
        if (IsOpened == true && Input.GetButtonUp("Jump"))
        {
            Close();
        }

        // Close2 runs on every frame the flag stays true; the waiting coroutines set it back to
        // false after reading the answer.
        if (ItemCount.ClickButton == true)
        {
            ItemCount.ClickButton = true; 
            // 出てるか出てないか
            // = はbool
            // ↑の場合、messageWindowがtrueか否か 書かなくてもいい
            Close2();
        }

        // 毎フレームこの index番目の色の指定を行うだけでalpha値が時間で変化する
        blackBack.GetComponent<Image>().color = new Color(red, green, blue, alpha);
    }
}
