using UnityEngine;

/// <summary>
/// Turns the object left and right with horizontal mouse movement.
/// </summary>
public class MouseTurn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {       
        //回転させるためのスクリプトを書く
        //y 変数が無いとそこに入らないので、エラー
        Vector3 v = transform.eulerAngles;//左右回転時に上下運動をしないように

        // At 50 degrees per second per unit of mouse input; only y changes, so there is no pitch.
        v.y += Input.GetAxis("Mouse X") * Time.deltaTime * 50;//(delta)は移動量
        transform.eulerAngles = v;
    }
}
