/*
 * Gives view models change notification. A derived class raises PropertyChanged either with a
 * property name string or with a lambda that reads the property, and the lambda form takes the
 * name out of the expression tree.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace QuanoTec.VxDocEditor
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        // this is used for simple property name
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String name)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        // this one is used with a property expression
        protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> property)
        {
            LambdaExpression lambdaBody = property;
            MemberExpression memberExpression;
            // When the body is wrapped in a unary node such as a conversion, the member access is
            // its operand; a body that is not a member access makes the cast throw.
            if (lambdaBody.Body is UnaryExpression)
            {
                memberExpression = (MemberExpression)((UnaryExpression)lambdaBody.Body).Operand;
            }
            else
            {
                memberExpression = (MemberExpression)lambdaBody.Body;
            }
            OnPropertyChanged(memberExpression.Member.Name);
        }
    }
}
