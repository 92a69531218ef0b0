// Stand-in for Unity's UI package: slider, image and dropdown.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }

        public float normalizedValue => maxValue == minValue ? 0 : (current - minValue) / (maxValue - minValue);
        public override string ToString() => $"Slider {current:0.####} of {minValue:0.####}..{maxValue:0.####}";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public override string ToString() => $"Image {color}";
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
        }

        public List<OptionData> options = new List<OptionData>();
        /// <summary>
        /// A plain field here: Unity's Dropdown clamps a set value to the options and refreshes the
        /// caption, which this stub does only through RefreshShownValue.
        /// </summary>
        public int value;
        public string caption;

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData { text = t }));
        public void RefreshShownValue() => caption = value < options.Count ? options[value].text : "";
        public override string ToString() => $"Dropdown {options.Count} options, value {value}, shows {caption}";
    }
}
