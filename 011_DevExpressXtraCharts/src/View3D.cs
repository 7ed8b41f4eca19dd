/*
 * Declares 3D fill, rotation-order and rotation-type enums, plus a box-plane enum and an interface
 * that reports a single plane.
 */
using System.Drawing.Drawing2D;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraCharts.Localization;
using DevExpress.XtraCharts.Native;
namespace DevExpress.XtraCharts {
	public enum FillMode3D { 
		Empty,
		Solid,
		Gradient
	}
	public enum RotationOrder {
		XYZ = 0,
		XZY = 1,
		YXZ = 2,
		YZX = 3,
		ZXY = 4,
		ZYX = 5
	}
	public enum RotationType {
		UseMouseStandard = 0,
		UseMouseAdvanced = 1,
		UseAngles = 2
	}
}
namespace DevExpress.XtraCharts.Native {
	/// <summary>
	/// Each plane is a distinct power of two, so planes combine bitwise; for example, Back | Top
	/// gives 9.
	/// </summary>
	public enum BoxPlane { 
		Back = 1,
		Fore = 2,
		Bottom = 4,
		Top = 8,
		Left = 16,
		Right = 32
	}
	public interface IBoxPlane {
		BoxPlane BoxPlane { get; }
	}
}
