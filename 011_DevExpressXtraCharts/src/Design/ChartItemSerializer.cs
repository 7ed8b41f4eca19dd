/*
 * Generates and reads designer CodeDOM for chart objects. Serialize takes one of three paths. If a
 * type converter yields an InstanceDescriptor, it emits a constructor call stored in a named local
 * variable. Otherwise, if a CodeValueExpression is on the context stack, it writes property
 * assignments against that expression. Failing both, it turns the object's dotted reference name
 * into a this.component.Prop chain. SerializeProperties handles content properties by pushing a
 * CodeValueExpression for the nested serializer to read, such as the collection serializer that
 * emits AddRange, and pops it afterwards. Deserialize replays statements and handles DataSource
 * assignments itself.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace DevExpress.XtraCharts.Design {
    /// <summary>
    /// Pairs the target expression of a content property with that property's value. It is pushed
    /// onto manager.Context so the nested serializer knows which expression its statements must
    /// address.
    /// </summary>
    internal class CodeValueExpression {
        CodeExpression codeExpression;
        object value;

        public CodeExpression CodeExpression {
            get { return codeExpression; }
        }
        public object Value {
            get { return value; }
        }

        public CodeValueExpression(CodeExpression codeExpression, object value) {
            this.codeExpression = codeExpression;
            this.value = value;
        }
    }
    public class ChartItemSerializer : CodeDomSerializer {
        public override object Serialize(IDesignerSerializationManager manager, object value) {
            // Objects whose converter can produce an InstanceDescriptor are rebuilt through a
            // constructor rather than by property assignments. This check comes before the
            // statement-list check because SerializeInstance can return a bare creation expression
            // when no statement list exists.
            if(TypeDescriptor.GetConverter(value).CanConvertTo(typeof(InstanceDescriptor)))
                return SerializeInstance(manager, value);
            CodeStatementCollection statements = (CodeStatementCollection)manager.Context[typeof(CodeStatementCollection)];
            // Without a statement collection there is nowhere to put property assignments, so
            // nothing is emitted.
            if(statements == null) 
                return null;
            CodeValueExpression expression = (CodeValueExpression)manager.Context[typeof(CodeValueExpression)];
            // With no enclosing content property, the object is addressed through its component's
            // dotted reference name. Null is returned because the assignments have already been
            // added to the shared statement collection.
            if(expression == null) {
                CodeExpression targetExpression = CreateComponentPropertyReferenceExpression(manager, value);
                if(targetExpression == null)
                    return null;
                SerializeProperties(manager, statements, targetExpression, value);
                return null;
            }
            // In the nested case, properties are written against the parent's property reference,
            // for example this.chart1.Legend. That same expression is returned as the serialized
            // value.
            SerializeProperties(manager, statements, expression.CodeExpression, value);

            return expression.CodeExpression;
        }
        public override object Deserialize(IDesignerSerializationManager manager, object codeObject) {
            if(manager == null)
                throw new ArgumentNullException("manager");
            if(codeObject == null)
                throw new ArgumentException("codeObject");
            if(!(codeObject is CodeStatementCollection))
                throw new ArgumentException("Invalid argument type: codeObject must be " + typeof(CodeStatementCollection).FullName);

            CodeStatementCollection statements = (CodeStatementCollection)codeObject;
            object value = null;
            // An expression on the context gives the starting value. Each variable declaration
            // below replaces it, so the result is the object from the last declaration, or the
            // context expression's value when there is none.
            CodeExpression expression = (CodeExpression)manager.Context[typeof(CodeExpression)];
            if(expression != null)
                value = DeserializeExpression(manager, null, expression);

            foreach(CodeStatement statement in statements)
                if(statement is CodeVariableDeclarationStatement) {
                    CodeVariableDeclarationStatement variableDeclarationStatement = (CodeVariableDeclarationStatement)statement;
                    value = DeserializeExpression(manager, variableDeclarationStatement.Name, variableDeclarationStatement.InitExpression);
                    // SerializeProperties never writes design-only properties as code, so they are
                    // restored from resources for each newly declared instance.
                    DeserializePropertiesFromResources(manager, value, new Attribute[] { DesignOnlyAttribute.Yes });
                }
                else DeserializeStatement(manager, statement);

            return value;
        }
        /// <summary>
        /// Builds new T(args...) from the descriptor. If any argument cannot be turned into an
        /// expression, the whole instance yields null rather than a partial constructor call.
        /// </summary>
        object SerializeInstance(IDesignerSerializationManager manager, object value) {
            TypeConverter converter = TypeDescriptor.GetConverter(value);
            InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(value, typeof(InstanceDescriptor));
            if(descriptor == null) 
                return null;

            CodeExpression[] arguments = new CodeExpression[descriptor.Arguments.Count];
            int argumentIndex = 0;
            foreach(object argument in descriptor.Arguments) {
                CodeExpression expression = SerializeToExpression(manager, argument);
                if(expression == null) 
                    return null;
                arguments[argumentIndex++] = expression;
            }

            // The created type is the declaring type of the descriptor's member, which need not be
            // the runtime type of value.
            CodeTypeReference typeReference = new CodeTypeReference(descriptor.MemberInfo.DeclaringType);
            CodeObjectCreateExpression objectCreate = new CodeObjectCreateExpression(typeReference, arguments);

            CodeStatementCollection statements = (CodeStatementCollection)manager.Context[typeof(CodeStatementCollection)];
            // With no statement list, the bare creation expression is the result, and no variable
            // or property statements are produced.
            if(statements == null) {
                return objectCreate;
            }

            string valueName = manager.GetName(value);
            if(valueName == null) {
                INameCreationService nameCreationService = (INameCreationService)((IServiceProvider)manager).GetService(typeof(INameCreationService));
                // Without a name creation service, the base name is the type name in lower case.
                string baseName = nameCreationService == null ? 
                    descriptor.MemberInfo.DeclaringType.Name.ToLower(CultureInfo.InvariantCulture) : 
                    nameCreationService.CreateName(null, descriptor.MemberInfo.DeclaringType);
                // The counter starts at 1 and takes the first name the manager has no instance
                // for. For example, with base "axis" and "axis1" taken, the name is "axis2".
                // SetName registers it so later lookups reuse it.
                int i = 1;
                while(true) {
                    valueName = baseName + i;
                    if(manager.GetInstance(valueName) == null) {
                        manager.SetName(value, valueName);
                        break;
                    }
                    i++;
                }
            }

            CodeVariableDeclarationStatement statement;
            CodeVariableReferenceExpression reference;
            statement = new CodeVariableDeclarationStatement(descriptor.MemberInfo.DeclaringType, valueName);
            statement.InitExpression = objectCreate;
            statements.Add(statement);

            reference = new CodeVariableReferenceExpression(valueName);

            // An incomplete descriptor means the constructor does not capture all state. The
            // remaining properties are then assigned after the declaration, bracketed by
            // BeginInit/EndInit when the value supports ISupportInitialize.
            if(!descriptor.IsComplete) {
                if(value is ISupportInitialize) 
                    statements.Add(SerializeSupportInitialize(valueName, true));

                SerializeProperties(manager, statements, reference, value);

                if(value is ISupportInitialize) 
                    statements.Add(SerializeSupportInitialize(valueName, false));
            }

            return reference;
        }
        /// <summary>
        /// Turns a reference name such as "chart1.Diagram.AxisX" into this.chart1.Diagram.AxisX.
        /// Returns null when the reference service, the owning component or either name is missing,
        /// or when the object name does not start with the component name followed by a dot.
        /// </summary>
        CodeExpression CreateComponentPropertyReferenceExpression(IDesignerSerializationManager manager, object owningObject) {
            // This is the IComponent that's value is being extracted from
            // ie owningObject is Label1.Font etc => this will be e.g. "Label1"
            IReferenceService refService = (IReferenceService)((IServiceProvider)manager).GetService(typeof(IReferenceService));

            if(refService == null)
                return null;

            IComponent owningComponent = refService.GetComponent(owningObject);
            if(owningComponent == null)
                return null;

            string owningComponentName = refService.GetName(owningComponent);
            string owningObjectName = refService.GetName(owningObject);

            if(owningComponentName == null || owningObjectName == null ||
                owningObjectName.Substring(0,owningComponentName.Length) != owningComponentName ||
                owningObjectName[owningComponentName.Length] != '.') {
                return null;
            }
            owningObjectName = owningObjectName.Substring(owningComponentName.Length+1);

            // The the parent object (ie Label1) field - this is common for each field (chart.Labels)
            CodeExpression parent =
                new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), owningComponentName);

            // Now, we need to add in each property in e.g. Labels.GlobalColorizer.BackColor
            CodePropertyReferenceExpression codePropRef = null;
            // Each pass wraps the parent in one property reference for the segment before the next
            // dot. For "Diagram.AxisX", the first pass adds Diagram, the second finds no dot and
            // ends, and AxisX is added after the loop.
            for(;;) {
                int nextDotIndex = owningObjectName.IndexOf('.');
                if(nextDotIndex == -1)
                    break;
                codePropRef =
                    new CodePropertyReferenceExpression(parent, owningObjectName.Substring(0, nextDotIndex));
                owningObjectName = owningObjectName.Substring(nextDotIndex+1);
                parent=codePropRef;
            }

            return new CodePropertyReferenceExpression(parent, owningObjectName);
        }
        /// <summary>
        /// Emits ((ISupportInitialize)name).BeginInit() or EndInit(). The statement-ordering tag in
        /// UserData marks the statement as "begin" or "end".
        /// </summary>
        CodeExpressionStatement SerializeSupportInitialize(string name, bool beginInit) {
            CodeVariableReferenceExpression objLeft = new CodeVariableReferenceExpression(name);
            CodeTypeReference castType = new CodeTypeReference(typeof(ISupportInitialize));
            CodeCastExpression castExpression = new CodeCastExpression(castType, objLeft);
            CodeMethodReferenceExpression methRef = new CodeMethodReferenceExpression(castExpression, (beginInit) ? "BeginInit" : "EndInit");

            CodeMethodInvokeExpression methodCall = new CodeMethodInvokeExpression();
            methodCall.Method = methRef;

            CodeExpressionStatement statement = new CodeExpressionStatement(methodCall);
            statement.UserData["statement-ordering"] = (beginInit) ? "begin" : "end";

            return statement;
        }
        /// <summary>
        /// Produces target.Prop = value. Returns null when the value has no expression form, and
        /// the caller then skips the property.
        /// </summary>
        CodeAssignStatement SerializeProperty(IDesignerSerializationManager manager, CodeExpression expression, object value, PropertyDescriptor property) {
            object propVal = property.GetValue(value);
            CodePropertyReferenceExpression propRef = new CodePropertyReferenceExpression(expression, property.Name);

            CodeExpression serializedValue = SerializeToExpression(manager, propVal);
            if(serializedValue != null)
                return new CodeAssignStatement(propRef, serializedValue);

            return null;
        }
        /// <summary>
        /// Writes statements for each property that is not hidden, not design-only and whose
        /// ShouldSerializeValue is true. Content properties go to the serializer of the value's
        /// runtime type; all other properties become single assignments.
        /// </summary>
        void SerializeProperties(IDesignerSerializationManager manager, CodeStatementCollection statements, CodeExpression expression, object value) {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(value);
            foreach(PropertyDescriptor property in properties)
                if(!property.Attributes.Contains(DesignerSerializationVisibilityAttribute.Hidden) && !property.Attributes.Contains(DesignOnlyAttribute.Yes) &&
                    property.ShouldSerializeValue(value))
                    if(property.Attributes.Contains(DesignerSerializationVisibilityAttribute.Content)) {
                        object propVal = property.GetValue(value);
                        if(propVal == null)
                            manager.ReportError("The " + property.Name + " property can't be null to be serialized as content.");
                        else {
                            CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(propVal.GetType(), typeof(CodeDomSerializer));
                            if(serializer == null)
                                manager.ReportError("There isn't any serializer for the " + property.Name + " property.");
                            else {
                                CodePropertyReferenceExpression propRef = new CodePropertyReferenceExpression(expression, property.Name);
                                CodeValueExpression es = new CodeValueExpression(propRef, propVal);
                                // The push is matched by the Pop in finally, so later serializers
                                // never see this target. A nested result that is neither a
                                // statement collection nor a statement is ignored.
                                manager.Context.Push(es);
                                try {
                                    object result = serializer.Serialize(manager, propVal);
                                    if(result is CodeStatementCollection)
                                        foreach(CodeStatement statement in (CodeStatementCollection)result)
                                            statements.Add(statement);
                                    else if(result is CodeStatement)
                                        statements.Add((CodeStatement)result);
                                }
                                finally {
                                    manager.Context.Pop();
                                }
                            }
                        }
                    }
                    else {
                        CodeAssignStatement statement = SerializeProperty(manager, expression, value, property);
                        if(statement != null)
                            statements.Add(statement);
                    }
        }
        /// <summary>
        /// Assignments to a DataSource property are applied at once through the target's property
        /// descriptor. Any other statement falls back to the base handling, and so does a
        /// DataSource whose target does not resolve or has no such property.
        /// </summary>
        void DeserializeStatement(IDesignerSerializationManager manager, CodeStatement statement) {
            if(statement is CodeAssignStatement) {
                CodeAssignStatement assignStatement = (CodeAssignStatement)statement;
                if(assignStatement.Left is CodePropertyReferenceExpression) {
                    CodePropertyReferenceExpression propertyStatement = (CodePropertyReferenceExpression)assignStatement.Left;
                    if(propertyStatement.PropertyName == "DataSource") {
                        object value = DeserializeExpression(manager, null, propertyStatement.TargetObject);
                        if(value != null) {
                            PropertyDescriptor propInfo = TypeDescriptor.GetProperties(value)["DataSource"];
                            if(propInfo != null) {
                                object dataSource = DeserializeExpression(manager, null, assignStatement.Right);
                                propInfo.SetValue(value, dataSource);
                                return;
                            }
                        }
                    }
                }
            }
            base.DeserializeStatement(manager, statement);
        }
    }
}
