/*
 * A single chart value with its colour and label, plus a link to the collection that holds it. The
 * type converter lets a property grid expand the value and edit its fields in place.
 */
using System;
using System.Drawing;
using System.ComponentModel;


namespace System.Landix
{
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ChartValue
    {
        private System.Drawing.Color _color = System.Drawing.Color.Empty;
        private String _label = "";
        private ChartValueCollection _parent;
        private float _value;

        /// <summary>
        /// Hidden from the property grid and from designer serialization; ChartValueCollection.Add
        /// sets it and Remove clears it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChartValueCollection Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public float Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }
 
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                _label = value;
            }
        }

        public ChartValue()
        {
            Value = 0;
            // A default-constructed Color is the empty colour, the same as the field initializer.
            Color = new Color();
            Label = "";
        }

        public ChartValue(float value, Color color, string label)
        {
            Value = value;
            Color = color;
            Label = label;
        }
    }
}
