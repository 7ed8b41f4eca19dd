/*
 * Resolves, at page parse time, the concrete series view type named in the parent builder's
 * SeriesViewTypeName attribute and initializes the control builder with that type instead of the
 * declared one; a name that does not resolve raises TypeLoadException.
 */
using System;
using System.Web.UI;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts.Native {
	public class SeriesViewControlBuilder : ControlBuilder {
        public override void Init(TemplateParser parser, ControlBuilder parentBuilder, Type type, string tagName, string id, System.Collections.IDictionary attribs) {
            CustomControlBuilder builder = (CustomControlBuilder)parentBuilder;
            string typeName = (string)builder.Attribs["SeriesViewTypeName"];
            System.Type seriesViewType = ReflectionHelper.GetTypeByTypeName(typeName);
            if (seriesViewType == null)
                throw new TypeLoadException();
            type = seriesViewType;
			base.Init(parser, parentBuilder, type, tagName, id, attribs);
		}
	}
}
