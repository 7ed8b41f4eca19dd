using System;
using System.CodeDom;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace DevExpress.XtraCharts.Design
{
	/// <summary>
	/// Writes the whole collection as one AddRange call on the expression pushed by the owning
	/// serializer. Deserialize always returns null.
	/// </summary>
	public class ChartCollectionSerializer : CodeDomSerializer {
        public override object Serialize(IDesignerSerializationManager manager, object value) {
            CodeValueExpression valueExpression = (CodeValueExpression)manager.Context[typeof(CodeValueExpression)];
            CodeStatementCollection statements = (CodeStatementCollection)manager.Context[typeof(CodeStatementCollection)];
            // Runs only as a nested content serializer: both the pushed expression and the
            // statement collection must be present.
            if(!(value is ICollection) || valueExpression == null || statements == null)
                return null;
            ICollection collection = (ICollection)value;
            ArrayList expressions = new ArrayList(collection.Count);
            foreach(object itemValue in collection) {
                CodeExpression itemExpression = SerializeToExpression(manager, itemValue);
                if(itemExpression != null)
                    expressions.Add(itemExpression);
            }

            // No statement is emitted when the collection is empty or none of its items could be
            // expressed.
            if(expressions.Count == 0)
                return null;

            // Items that failed to serialize are dropped. For example, three axes with one failure
            // give an AddRange of two. The array element type is the most derived class shared by
            // the runtime types of all items, even those that were dropped. MoveNext is bound to
            // succeed here, because at least one item exists.
            IEnumerator enumerator = collection.GetEnumerator();
            enumerator.MoveNext();
            Type elementType = enumerator.Current.GetType();
            while(enumerator.MoveNext()) {
                while(enumerator.Current != null && !elementType.IsInstanceOfType(enumerator.Current))
                    elementType = elementType.BaseType;
            }
            CodeArrayCreateExpression initValues = new CodeArrayCreateExpression();
            initValues.CreateType = new CodeTypeReference(elementType);

            foreach(CodeExpression e in expressions)
                initValues.Initializers.Add(e);

            CodeMethodInvokeExpression expression = new CodeMethodInvokeExpression();
            expression.Method = new CodeMethodReferenceExpression(valueExpression.CodeExpression, "AddRange");
            expression.Parameters.Add(initValues);

            CodeStatementCollection result = new CodeStatementCollection();
            result.Add(expression);
            return result;
        }
        public override object Deserialize(IDesignerSerializationManager manager, object codeObject) {
            return null;
        }
	}
}
