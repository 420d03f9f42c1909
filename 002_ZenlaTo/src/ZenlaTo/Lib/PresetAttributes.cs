using System;
using System.Collections;

namespace ZenlaTo.Lib
{
    /// <summary>
    /// One shared list of preset attributes, read from the presets file on first use.
    /// </summary>
    public class PresetAttributes : ArrayList
    {
        private static PresetAttributes _PresetAttributes;

        public static PresetAttributes GetInstance()
        {
            if (_PresetAttributes == null)
            {
                // Stored before loading, because XMLPresetAttributes.Load calls GetInstance and
                // must get this same object back.
                _PresetAttributes = new PresetAttributes();
                XMLPresetAttributes.Load();
            }

            return _PresetAttributes;
        }

        public new PresetAttribute this[int index]
        {
            get { return base[index] as PresetAttribute; }
        }

    }

    /// <summary>
    /// A named attribute (dBase type, length, precision) and its list of preset values.
    /// </summary>
    public class PresetAttribute : ArrayList
    {
        public string Name = "";
        public char Type;
        public int Length;
        public int Precision;

        public PresetAttribute(string name, char type, int length, int precision)
        {
            Name = name;
            Type = type;
            Length = length;
            Precision = precision;
        }

        public new PresetAttributeValue this[int index]
        {
            get { return base[index] as PresetAttributeValue; }
        }

    }

    public class PresetAttributeValue
    {
        public string Value = "";

        public PresetAttributeValue(string value)
        {
            Value = value;
        }

    }

}
