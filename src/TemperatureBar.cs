/*
 * Each frame sets the slider to Temperature / 100, so a temperature of 45 gives a slider value of
 * 0.45.
 */
using UnityEngine;
using UnityEngine.UI;

public class TemperatureBar : MonoBehaviour
{
    [SerializeField]
    Slider _slider;

    float tmpMax = 100f;

    void Update()
    {
        // int/intだと0になる可能性があるから、float型にしてる（色々方法はある。tmpMaxをintにしてcastするか、そもそもSliderのIntegerを消すか）
        // TemperatureManagerを直入れしたらerrorが起きた。
        _slider.value = TemperatureManager.Temperature / tmpMax;
    }
}
