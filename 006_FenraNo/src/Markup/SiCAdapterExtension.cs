using System;
using System.Windows;
using System.Windows.Markup;

namespace FenraNo.Markup
{
    /// <summary>
    /// A markup extension that attaches to the property it is set on instead of giving it a value:
    /// on a <typeparamref name="TTarget"/> it calls <see cref="BindProperty"/>, elsewhere (e.g. in
    /// a template) it returns itself to be applied later.
    /// </summary>
    public abstract class SiCAdapterExtension<TTarget, TValue> : MarkupExtension
        where TTarget : DependencyObject
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            IProvideValueTarget target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (target?.TargetObject is TTarget targetObject && target.TargetProperty is DependencyProperty targetProperty)
            {
                return BindProperty(targetObject, targetProperty, serviceProvider);
            }
            return this;
        }

        /// <summary>
        /// Attaches to <paramref name="targetProperty"/> of <paramref name="targetObject"/> and
        /// returns the value the property keeps: its current one.
        /// </summary>
        protected virtual object BindProperty(TTarget targetObject, DependencyProperty targetProperty, IServiceProvider serviceProvider)
        {
            return targetObject.GetValue(targetProperty);
        }
    }
}
