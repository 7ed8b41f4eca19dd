/*
 * Exposes the built-in palettes, an exception type for palette errors, and a name-sorted palette
 * list with lookup by name and reverse lookup of a name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace DevExpress.XtraCharts {
	#region Palettes
	public sealed class Palettes {
		/// <summary>
		/// Private constructor: the class only exposes static fields.
		/// </summary>
		private Palettes() {
		}

		public readonly static Palette  NatureColors = Native.Appearances.NatureColors.Palette;
		public readonly static Palette  PastelKit    = Native.Appearances.PastelKit.Palette;
		public readonly static Palette  InAFog       = Native.Appearances.InAFog.Palette;
		public readonly static Palette  TerracottaPie= Native.Appearances.TerracottaPie.Palette;
		public readonly static Palette  NorthernLights= Native.Appearances.NorthernLights.Palette;
		public readonly static Palette  Chameleon    = Native.Appearances.Chameleon.Palette;
		public readonly static Palette  TheTrees     = Native.Appearances.TheTrees.Palette;
	}
	#endregion
	#region PaletteException
	public class PaletteException : Exception {
		/// <summary>
		/// Internal constructors let only this assembly create the exception.
		/// </summary>
		internal PaletteException() {
		}
		internal PaletteException(string message) : base(message) {
		}
		internal PaletteException(string message, Exception innerException) : base(message, innerException) {  
		}
	}
	#endregion
	#region PaletteListBase
	public class PaletteListBase : SortedList {
		/// <summary>
		/// A missing name yields null, since the sorted list returns null for absent keys.
		/// </summary>
		[Description("Provides access to individual palettes in the list by their names.")]
		public virtual Palette this[string name] { get { return (Palette)base[name]; } }

		protected internal bool ContainsName(string name) {
			return IndexOfKey(name) >= 0;
		}

		protected void ReplacePalette(string name, Palette palette) {
			if (palette == null)
				throw new ArgumentNullException("palette");
			// Assigning through the base indexer adds the name if absent and replaces the entry
			// otherwise.
			base[name] = palette;
		}

		protected internal virtual string GetPaletteName(Palette palette) {
			if (palette == null)
				throw new ArgumentNullException("palette");
			// Linear scan over names in sorted order; the first name whose palette compares equal
			// wins.
			foreach (string paletteName in Keys)
				if (this[paletteName] == palette)
					return paletteName;
			// No match gives an empty string rather than an exception.
			return string.Empty;
		}

		public string[] GetPaletteNames() {
			string[] paletteNames = new string[Keys.Count];
			Keys.CopyTo(paletteNames, 0);
			return paletteNames;
		}
	}
	#endregion
}
