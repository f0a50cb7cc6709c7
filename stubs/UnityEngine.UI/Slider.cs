// Stands in for UnityEngine.UI.Slider (Unity UI): a value between a minimum and a maximum.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// A bar holding a value. The value is clamped to minValue..maxValue (and rounded with
    /// wholeNumbers); onValueChanged is raised only when the stored value really changes,
    /// including when a new minimum or maximum moves it.
    /// </summary>
    public class Slider : Selectable
    {
        /// <summary>
        /// The event a change raises, with the new value.
        /// </summary>
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float _minValue;
        private float _maxValue = 1f;
        private bool _wholeNumbers;
        private float _value;

        /// <summary>
        /// Raised with the new value whenever the value changes.
        /// </summary>
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>
        /// The lowest value (0 by default); the value is re-clamped when it changes.
        /// </summary>
        public float minValue
        {
            get { return _minValue; }
            set
            {
                if (_minValue != value)
                {
                    _minValue = value;
                    Set(_value);
                }
            }
        }

        /// <summary>
        /// The highest value (1 by default); the value is re-clamped when it changes.
        /// </summary>
        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                if (_maxValue != value)
                {
                    _maxValue = value;
                    Set(_value);
                }
            }
        }

        /// <summary>
        /// Whether the value is rounded to whole numbers.
        /// </summary>
        public bool wholeNumbers
        {
            get { return _wholeNumbers; }
            set
            {
                if (_wholeNumbers != value)
                {
                    _wholeNumbers = value;
                    Set(_value);
                }
            }
        }

        /// <summary>
        /// The current value.
        /// </summary>
        public virtual float value
        {
            get { return _wholeNumbers ? MathF.Round(_value) : _value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            // Clamped as Mathf.Clamp does: min first, then max.
            float newValue = input < _minValue ? _minValue : input > _maxValue ? _maxValue : input;

            if (_wholeNumbers)
            {
                newValue = MathF.Round(newValue);
            }

            if (_value == newValue)
            {
                return;
            }

            _value = newValue;
            onValueChanged.Invoke(newValue);
        }
    }
}
