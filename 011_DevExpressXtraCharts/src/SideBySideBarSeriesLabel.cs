/*
 * Holds the label settings for side-by-side bar series, adding a Position on top of the connector
 * label settings. The setter, the serialization check, the clone factory and Assign all carry
 * Position, so changes notify listeners, non-default values are persisted and copies keep the
 * value. The nested converter lets the designer serialize the label as a parameterless constructor
 * call followed by its properties.
 */
namespace DevExpress.XtraCharts {
    using DevExpress.XtraCharts.Native;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing.Design;
    using System.Globalization;
    using System.Reflection;

    [
    TypeConverter(typeof(SideBySideBarSeriesLabel.TypeConverter)),
    DesignerSerializer("DevExpress.XtraCharts.Design.ChartItemSerializer,DevExpress.XtraCharts.v6.3", "System.ComponentModel.Design.Serialization.CodeDomSerializer")
    ]
    public class SideBySideBarSeriesLabel : ConnectorSeriesLabel {
        BarSeriesLabelPosition position;

        [
        Category("Behavior"),
        Description("Gets or sets a value that specifies the position of bar labels relative to the corresponding bars."),
        RefreshProperties(RefreshProperties.All)
        ]
        public BarSeriesLabelPosition Position {
            get { return position; }
            set {
                // Changing and Changed run only when the value actually differs, and they bracket
                // the assignment so listeners see the state before and after it.
                if (value != position) {
                    Changing();
                    position = value;
                    Changed();
                }
            }
        }
        public SideBySideBarSeriesLabel()
            : base() {
        }

        bool ShouldSerializePosition() {
            // Top is treated as the default, so only other positions are written out.
            return position != BarSeriesLabelPosition.Top;
        }

        protected internal override bool ShouldSerialize() {
            return base.ShouldSerialize() || ShouldSerializePosition();
        }
        protected override ChartElement CreateObjectForClone() {
            return new SideBySideBarSeriesLabel();
        }
        /// <summary>
        /// Base settings are copied for any source. Position is copied only when the source is also
        /// a SideBySideBarSeriesLabel; otherwise it keeps its current value.
        /// </summary>
        public override void Assign(ChartElement obj) {
            base.Assign(obj);
            SideBySideBarSeriesLabel bsLabel = obj as SideBySideBarSeriesLabel;
            if (bsLabel == null)
                return;
            position = bsLabel.position;
        }


    #region TypeConverter
        internal class TypeConverter : ExpandableObjectConverter {
            public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType) {
                if (destinationType == typeof(InstanceDescriptor) || destinationType == typeof(string))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
                                         System.Type destinationType) {
                if (destinationType == typeof(InstanceDescriptor)) {
                    System.Type type = typeof(SideBySideBarSeriesLabel);
                    ConstructorInfo ci;
                    System.Type[] types = new System.Type[0];
                    ci = type.GetConstructor(types);
                    // Because isComplete is false, the serializer emits the parameterless
                    // constructor call and then writes the remaining properties separately.
                    return new InstanceDescriptor(ci, null, false);
                }

                return base.ConvertTo(context, culture, value, destinationType);
            }
        }
    #endregion
    }
}
