/*
 * Holds appearance settings for series views, markers and titles, each loaded from and saved to
 * XML. Every class wraps its values in one named element. ReadFromXml consumes child elements in
 * the same order WriteToXml emits them, so the two methods must change together. The title classes
 * share one implementation and differ only in the element name their constructor passes in.
 * DefaultFonts exposes shared static Tahoma fonts.
 */
using System.Windows.Forms;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Data.Browsing;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class AreaSeriesViewAppearance : AppearanceBase {
		/// <summary>
		/// Element names used for both writing and reading, which keeps the two directions in step.
		/// </summary>
		class XmlKeys {
			public const string Name = "AreaSeriesView";
		  public const string BorderColor = "BorderColor";
		  public const string FillStyle = "FillStyle";
		}

		/// <summary>
		/// The color starts as default(Color), which is Color.Empty, until ReadFromXml assigns it,
		/// since there is no setter.
		/// </summary>
		Color borderColor;
		/// <summary>
		/// Created once with a null owner. The same instance is passed to ReadFillStyle and never
		/// reassigned, so FillStyle always returns this object.
		/// </summary>
		PolygonFillStyle fillStyle = new PolygonFillStyle(null);

		public Color BorderColor { get { return borderColor; } }
		public PolygonFillStyle FillStyle { get { return fillStyle; } }

		public override void WriteToXml(System.Xml.XmlTextWriter xmlWriter) {
			xmlWriter.WriteStartElement(XmlKeys.Name);
				// The color is written as a string through Color2String, while
				// PieSeriesViewAppearance uses WriteColor. Both are read back with ReadColor.
				xmlWriter.WriteElementString(XmlKeys.BorderColor, XmlUtils.Color2String(borderColor));
				XmlUtils.WriteFillStyle(xmlWriter, fillStyle, XmlKeys.FillStyle);
			xmlWriter.WriteEndElement();
		}
		public override void ReadFromXml(System.Xml.XmlTextReader xmlReader) {
			// ReadStartElement throws XmlException if the current content is not an element named
			// AreaSeriesView.
			xmlReader.ReadStartElement(XmlKeys.Name);
				borderColor = XmlUtils.ReadColor(xmlReader, XmlKeys.BorderColor);
				XmlUtils.ReadFillStyle(xmlReader, fillStyle, XmlKeys.FillStyle);
			xmlReader.ReadEndElement();
		}
	}

	public class PieSeriesViewAppearance : AppearanceBase {
		class XmlKeys {
			public const string Name = "PieSeriesView";
			public const string BorderColor = "BorderColor";
			public const string FillStyle = "FillStyle";
		}

		Color borderColor;
		PolygonFillStyle fillStyle = new PolygonFillStyle(null);

		public Color BorderColor { get { return borderColor; } }
		public PolygonFillStyle FillStyle { get { return fillStyle; } }

		public override void WriteToXml(System.Xml.XmlTextWriter xmlWriter) {
			xmlWriter.WriteStartElement(XmlKeys.Name);
			XmlUtils.WriteColor(xmlWriter, borderColor, XmlKeys.BorderColor);;
			XmlUtils.WriteFillStyle(xmlWriter, fillStyle, XmlKeys.FillStyle);
			xmlWriter.WriteEndElement();
		}
		public override void ReadFromXml(System.Xml.XmlTextReader xmlReader) {
			xmlReader.ReadStartElement(XmlKeys.Name);
			borderColor = XmlUtils.ReadColor(xmlReader, XmlKeys.BorderColor); ;
			XmlUtils.ReadFillStyle(xmlReader, fillStyle, XmlKeys.FillStyle);
			xmlReader.ReadEndElement();
		}
	}

	public class MarkerAppearance : AppearanceBase{
		/// <summary>
		/// These keys are public, unlike the nested key classes of the other appearances.
		/// </summary>
		public class XmlKeys {
			public const string Name = "Marker";
			public const string FillStyle = "FillStyle";
		}

		PolygonFillStyle fillStyle = new PolygonFillStyle(null);

		public PolygonFillStyle FillStyle { get { return fillStyle; } }

		public override void WriteToXml(System.Xml.XmlTextWriter xmlWriter) {
			xmlWriter.WriteStartElement(XmlKeys.Name);
			XmlUtils.WriteFillStyle(xmlWriter, fillStyle, XmlKeys.FillStyle);
			xmlWriter.WriteEndElement();
		}
		public override void ReadFromXml(System.Xml.XmlTextReader xmlReader) {
			xmlReader.ReadStartElement(XmlKeys.Name);
			XmlUtils.ReadFillStyle(xmlReader, fillStyle, XmlKeys.FillStyle);
			xmlReader.ReadEndElement();
		}
	}

	public abstract class TitleBaseAppearance : AppearanceBase {
		/// <summary>
		/// Set once by the constructor, it names the wrapping element for both reading and writing.
		/// </summary>
		string xmlName = string.Empty;
		class XmlKeys {
			public const string TextColor = "TextColor";
		}

		Color textColor;

		public Color TextColor { get { return textColor; } }
		public TitleBaseAppearance(string xmlName) {
			this.xmlName = xmlName;
		}

		public override void WriteToXml(System.Xml.XmlTextWriter xmlWriter) {
			xmlWriter.WriteStartElement(xmlName);
			// Only the text color is stored, so the element has a single child.
			xmlWriter.WriteElementString(XmlKeys.TextColor, XmlUtils.Color2String(textColor));
			xmlWriter.WriteEndElement();
		}
		public override void ReadFromXml(System.Xml.XmlTextReader xmlReader) {
			xmlReader.ReadStartElement(xmlName);
			textColor = XmlUtils.ReadColor(xmlReader, XmlKeys.TextColor);
			xmlReader.ReadEndElement();
		}
	}

	public class AxisLabelAppearance : TitleBaseAppearance {
		public AxisLabelAppearance () : base("AxisLabel") {
		}		
	}

	public class AxisTitleAppearance : TitleBaseAppearance {
		public AxisTitleAppearance () : base("AxisTitle") {
		}		
	}

	public class ConstantLineTitleAppearance : TitleBaseAppearance {
		/// <summary>
		/// Uses the generic element name Title.
		/// </summary>
		public ConstantLineTitleAppearance () : base("Title") {
		}		
	}

	public class ChartTitleAppearance : TitleBaseAppearance {
		public ChartTitleAppearance () : base("ChartTitle") {
		}		
	}

	public sealed class DefaultFonts {
		/// <summary>
		/// The private constructor keeps this class a holder of static fonts only. Each font
		/// instance is shared by all code that reads the field.
		/// </summary>
		private DefaultFonts() {}
		public static readonly Font Tahoma8 = new Font("Tahoma", 8f);
		public static readonly Font Tahoma18 = new Font("Tahoma", 18f);
		public static readonly Font Tahoma12 = new Font("Tahoma", 12f);
	}
}
