/*
 * Draws each finished camera image to the output through the filter material's shader.
 */
using UnityEngine;

public class PostEffect : MonoBehaviour
{
    [SerializeField]
    private Material filter;

    private void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        //フィルターを適用して画面を描画する
        Graphics.Blit(src, dest, filter);
    }
}
