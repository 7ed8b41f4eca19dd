/*
 * ASP.NET control builder that, before the normal Init, replaces the tag's declared type with the
 * type named by the parent builder's LabelTypeName attribute. It throws TypeLoadException when
 * that name does not resolve.
 */
using System;
using System.Web.UI;
using System.Collections;

namespace DevExpress.XtraCharts.Native {
    public class LabelControlBuilder : ControlBuilder {
        public override void Init(TemplateParser parser, ControlBuilder parentBuilder, Type type, string tagName, string id, IDictionary attribs) {
            CustomControlBuilder customBuilder = (CustomControlBuilder) parentBuilder;
            string typeName = (string) customBuilder.Attribs["LabelTypeName"];
			Type newType = ReflectionHelper.GetTypeByTypeName(typeName);
			if(newType == null)
				throw new TypeLoadException();
			type = newType;
            base.Init(parser, parentBuilder, type, tagName, id, attribs);
        }
    }
}
