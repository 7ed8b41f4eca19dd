// Stand-in for DevExpress.XtraCharts' OpenGL layer (OpenGLGraphics and the GL binding with its
// enums). No OpenGL context exists here: OpenGLGraphics draws through its GDI+ Graphics ("native
// drawing"), and the GL calls have no context to act on.
using System;
using System.Collections;
using System.Drawing;
using DevExpress.XtraCharts.GLGraphics;

namespace DevExpress.XtraCharts.GLGraphics {
	public enum EnableCap { LineSmooth, Lighting, ColorMaterial, Normalize, DepthTest, StencilTest, PolygonOffsetFill, Blend }
	public enum HintTarget { LineSmooth, PolygonSmooth }
	public enum HintMode { DontCare, Fastest, Nicest }
	public enum LightModelParameter { LightModelLocalViewer, LightModelAmbient, LightModelTwoSide }
	public enum MaterialFace { Front, Back, FrontAndBack }
	public enum MaterialParameter { Ambient, Diffuse, Specular, Emission, Shininess, AmbientAndDiffuse }
	public enum ColorMaterialParameter { Ambient, Diffuse, Specular, Emission, AmbientAndDiffuse }
	public enum BlendingFactor { Zero, One, SrcAlpha, OneMinusSrcAlpha }
	public enum ClearFlags { ClearColorBuffer = 1, ClearDepthBuffer = 2, ClearStencilBuffer = 4 }
	public enum StencilFunction { Never, Less, Equal, Always }
	public enum OpenGLStencilOp { Keep, Zero, Replace, Incr, Decr }

	/// <summary>
	/// Every GL method in this stub has an empty body and changes no state, unlike the library's GL
	/// class, which passes these calls on to OpenGL.
	/// </summary>
	public static class GL {
		public static void Enable(EnableCap cap) {
		}
		public static void Disable(EnableCap cap) {
		}
		public static void Hint(HintTarget target, HintMode mode) {
		}
		public static void LightModeli(LightModelParameter parameter, int value) {
		}
		public static void LightModelfv(LightModelParameter parameter, float[] values) {
		}
		public static void ColorMaterial(MaterialFace face, ColorMaterialParameter parameter) {
		}
		public static void Materialfv(MaterialFace face, MaterialParameter parameter, float[] values) {
		}
		public static void Materialf(MaterialFace face, MaterialParameter parameter, float value) {
		}
		public static void BlendFunc(BlendingFactor source, BlendingFactor destination) {
		}
		public static void ClearStencil(int value) {
		}
		public static void Clear(ClearFlags flags) {
		}
		public static void StencilFunc(StencilFunction function, int reference, int mask) {
		}
		public static void StencilOp(OpenGLStencilOp fail, OpenGLStencilOp zFail, OpenGLStencilOp zPass) {
		}
		public static void PolygonOffset(float factor, float units) {
		}
		public static void ColorMask(bool red, bool green, bool blue, bool alpha) {
		}
		public static void DepthMask(bool flag) {
		}
	}
}

namespace DevExpress.XtraCharts.Native {
	public class OpenGLGraphics {
		Graphics nativeGraphics;
		bool nativeDrawing = true;
		public OpenGLGraphics(Graphics nativeGraphics) {
			this.nativeGraphics = nativeGraphics;
		}
		public Graphics NativeGraphics { get { return nativeGraphics; } }
		public bool NativeDrawing { get { return nativeDrawing; } }
		public void SetDrawingType(bool nativeDrawing) {
			this.nativeDrawing = nativeDrawing;
		}
		/// <summary>
		/// The colour as four components from 0 to 1: red, green, blue, alpha.
		/// </summary>
		public static void CalculateColorComponents(Color color, float[] components) {
			components[0] = color.R / 255f;
			components[1] = color.G / 255f;
			components[2] = color.B / 255f;
			components[3] = color.A / 255f;
		}
	}
}
