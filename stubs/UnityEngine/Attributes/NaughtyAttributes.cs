// Stand-in for the NaughtyAttributes package (inspector-only attributes): called members only.
using System;

namespace NaughtyAttributes
{
    public enum EColor
    {
        Gray
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string name = "") => Name = name;

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = true)]
    public class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition) => Conditions = new[] { condition };

        public ShowIfAttribute(string enumName, object enumValue) : this(enumName) => EnumValue = enumValue;

        public string[] Conditions { get; }
        public object EnumValue { get; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = true)]
    public class HideIfAttribute : Attribute
    {
        public HideIfAttribute(string condition) => Conditions = new[] { condition };

        public string[] Conditions { get; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string text = null) => Text = text;

        public string Text { get; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ReadOnlyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HorizontalLineAttribute : Attribute
    {
        public HorizontalLineAttribute(float height = 2f, EColor color = EColor.Gray)
        {
            Height = height;
            Color = color;
        }

        public float Height { get; }
        public EColor Color { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MinMaxSliderAttribute : Attribute
    {
        public MinMaxSliderAttribute(float minValue, float maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public float MinValue { get; }
        public float MaxValue { get; }
    }
}
