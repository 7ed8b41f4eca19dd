/*
 * Turns on OpenGL lighting for its children. ExecuteInternal sets the light model, material
 * colors, shininess and blend function, then enables normalization, lighting and color material;
 * the children draw under that state, and AfterExecute disables those three capabilities. On the
 * GDI+ path it does nothing.
 */
using System;
using System.Drawing;
using DevExpress.XtraCharts.GLGraphics;

namespace DevExpress.XtraCharts.Native
{
	public class LightingGraphicsCommand : GraphicsCommand
	{
		private Color ambientColor;
		private Color materialSpecularColor;
		private Color materialEmissionColor;
		private float materialShininess;

		public LightingGraphicsCommand(Color ambientColor, Color materialSpecularColor, Color materialEmissionColor, float materialShininess)
		{
			this.ambientColor = ambientColor;
			this.materialSpecularColor = materialSpecularColor;
			this.materialEmissionColor = materialEmissionColor;
			this.materialShininess = materialShininess;
		}

		protected override void ExecuteInternal(Graphics gr)
		{
		}

		protected override void BeforeExecute(OpenGLGraphics gr)
		{
		}

		protected override void AfterExecute(OpenGLGraphics gr)
		{
			GL.Disable(EnableCap.Lighting);
			GL.Disable(EnableCap.ColorMaterial);
			GL.Disable(EnableCap.Normalize);
		}

		protected override void ExecuteInternal(OpenGLGraphics gr)
		{
			// One four-element buffer is reused; it goes to CalculateColorComponents for each
			// color just before the GL call that takes it.
			float[] colorComponents = new float[4];
			
			GL.LightModeli(LightModelParameter.LightModelLocalViewer, 1);

			OpenGLGraphics.CalculateColorComponents(ambientColor, colorComponents);
			GL.LightModelfv(LightModelParameter.LightModelAmbient, colorComponents);

			// With AmbientAndDiffuse color material, the current color supplies ambient and
			// diffuse, so only specular, emission and shininess are set here.
			GL.ColorMaterial(MaterialFace.FrontAndBack, ColorMaterialParameter.AmbientAndDiffuse);
			OpenGLGraphics.CalculateColorComponents(materialSpecularColor, colorComponents);
			GL.Materialfv(MaterialFace.FrontAndBack, MaterialParameter.Specular, colorComponents);
			OpenGLGraphics.CalculateColorComponents(materialEmissionColor, colorComponents);
			GL.Materialfv(MaterialFace.FrontAndBack, MaterialParameter.Emission, colorComponents);
			GL.Materialf(MaterialFace.FrontAndBack, MaterialParameter.Shininess, materialShininess);

			GL.BlendFunc(BlendingFactor.SrcAlpha, BlendingFactor.OneMinusSrcAlpha);
			// These capabilities are enabled only after every parameter is set, and they are the
			// three that AfterExecute disables.
			GL.Enable(EnableCap.Normalize);
			GL.Enable(EnableCap.Lighting);
			GL.Enable(EnableCap.ColorMaterial);
		}
	}
}
