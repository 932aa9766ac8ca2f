// Stand-in for MvvmLight's ViewModelBase (the real package is not served here): only the members VK Songs and the Updater call.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace GalaSoft.MvvmLight
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        // Takes the property name from a lambda such as () => WindowState.
        protected virtual void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression == null) throw new ArgumentNullException(nameof(propertyExpression));
            var body = propertyExpression.Body;
            if (body is UnaryExpression unary) body = unary.Operand;
            var member = body as MemberExpression
                ?? throw new ArgumentException("The expression must name a property.", nameof(propertyExpression));
            RaisePropertyChanged(member.Member.Name);
        }
    }
}
