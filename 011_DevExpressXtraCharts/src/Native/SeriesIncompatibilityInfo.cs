/*
 * Holds at most one master series for each incompatibility type and builds a localized message
 * listing them. Entries are added through AddIncompatibility. ConstructMessage walks the enum
 * values in declaration order, formats a fragment for each recorded type, joins the fragments with
 * a comma and line break, and ends with a period.
 */
using System;
using System.Collections;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.XtraCharts.Native {
	public class SeriesIncompatibilityInfo {
		const string messagePostfix = ",\r\n";
		Hashtable hash = new Hashtable();
		/// <summary>
		/// Counts distinct recorded types. Replacing the master of an existing type does not change
		/// it.
		/// </summary>
		int count = 0;
		public Series this[SeriesIncompatibilityType type] {
			get { return hash[type] as Series; }
		}
		public int Count { get { return count; } }
		string SeriesIncompatibilityTypeToString(SeriesIncompatibilityType type) {
			switch(type) {
				case SeriesIncompatibilityType.ByViewType:
					return "ViewType";
				case SeriesIncompatibilityType.ByArgumentScaleType:
					return "ArgumentScaleType";
				case SeriesIncompatibilityType.ByValueScaleType:
					return "ValueScaleType";
				default:
					throw new DefaultSwitchException();
			}
		}
		string ConstructMessage(SeriesIncompatibilityType type) {
			// ContainsKey separates a type recorded with a null master from a type never recorded.
			// A null master makes the message use the localized autocreated-series name.
			if(hash.ContainsKey(type) == false)
				return string.Empty;
			Series masterSeries = this[type];
			return string.Format(ChartLocalizer.GetString(ChartStringId.IncompatibleSeriesMessage),
				SeriesIncompatibilityTypeToString(type),
				masterSeries == null ? ChartLocalizer.GetString(ChartStringId.AutocreatedSeriesName) : masterSeries.Name);
		}
		public string ConstructMessage() {
			string message = string.Empty;
			Array enumValues = Enum.GetValues(typeof(SeriesIncompatibilityType));
			foreach(SeriesIncompatibilityType type in enumValues) {
				string fragment = ConstructMessage(type);
				if(fragment != string.Empty)
					message = message + fragment + messagePostfix;
			}
			if(message != string.Empty) {
				// Removes the trailing separator, so fragments A and B become "A,\r\nB."; with no
				// fragments the result stays empty.
				message = message.Remove(message.Length - messagePostfix.Length, messagePostfix.Length);
				message = message + ".";
			}
			return message;
		}
		public void AddIncompatibility(SeriesIncompatibilityType type, Series masterSeries) {
			if(hash.ContainsKey(type)) {
				hash[type] = masterSeries;
				return;
			}
			hash.Add(type, masterSeries);
			count++;
		}
	}
}
