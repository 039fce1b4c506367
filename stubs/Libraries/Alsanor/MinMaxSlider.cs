// Stand-in for the min-max range slider UI plug-in: two handles between minValue and maxValue.
using System;
using UnityEngine;

public class MinMaxSlider : MonoBehaviour
{
    public class SliderEvent
    {
        Action<float, float> _listeners;

        public void AddListener(Action<float, float> listener) { _listeners += listener; }
        public void RemoveListener(Action<float, float> listener) { _listeners -= listener; }

        public void Invoke(float left, float right)
        {
            if (_listeners != null)
            {
                _listeners(left, right);
            }
        }
    }

    public float minValue;
    public float maxValue = 1f;
    public SliderEvent onValueChanged = new SliderEvent();

    float _leftValue;
    // The right handle starts at the slider's end, wherever the end is set.
    float _rightValue = float.MaxValue;

    public float leftValue
    {
        get { return _leftValue; }
        set { SetValues(value, _rightValue); }
    }

    public float rightValue
    {
        get { return Mathf.Min(_rightValue, maxValue); }
        set { SetValues(_leftValue, value); }
    }

    public void ResetSlider()
    {
        SetValues(minValue, maxValue);
    }

    void SetValues(float left, float right)
    {
        left = Mathf.Clamp(left, minValue, maxValue);
        right = Mathf.Clamp(right, left, maxValue);
        if (left == _leftValue && right == _rightValue)
        {
            return;
        }
        _leftValue = left;
        _rightValue = right;
        onValueChanged.Invoke(left, right);
    }
}
