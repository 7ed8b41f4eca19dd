/*
 * ASP.NET control builder that switches to the type named by the parent's PointOptionsTypeName
 * attribute. If the name does not resolve, the declared type is kept and no exception is thrown.
 */
using System;
using System.Web.UI;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
    public class PointOptionsControlBuilder : ControlBuilder {
        public override void Init(TemplateParser parser, ControlBuilder parentBuilder, Type type, string tagName, string id, IDictionary attribs) {
            // The parent builder must be a CustomControlBuilder, or this cast throws.
            CustomControlBuilder customBuilder = (CustomControlBuilder) parentBuilder;
            string typeName = (string) customBuilder.Attribs["PointOptionsTypeName"];
            Type newType = ReflectionHelper.GetTypeByTypeName(typeName);
            if(newType != null) {
				type = newType;
            }
            base.Init(parser, parentBuilder, type, tagName, id, attribs);
        }
    }
}
