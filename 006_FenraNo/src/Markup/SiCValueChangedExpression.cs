using System;
using System.ComponentModel;
using System.Windows;

namespace FenraNo.Markup
{
    /// <summary>
    /// Watches one property of one object and hands each new value to
    /// <see cref="OnValueChanged"/>. The watch keeps the expression alive as long as the object.
    /// </summary>
    public abstract class SiCValueChangedExpression<TTarget, TValue>
        where TTarget : DependencyObject
    {
        protected SiCValueChangedExpression(TTarget targetObject, DependencyProperty targetProperty)
        {
            TargetObject = targetObject;
            TargetProperty = targetProperty;
            DependencyPropertyDescriptor.FromProperty(targetProperty, targetObject.GetType())
                .AddValueChanged(targetObject, Target_ValueChanged);
        }

        public TTarget TargetObject { get; private set; }

        public DependencyProperty TargetProperty { get; private set; }

        protected abstract void OnValueChanged(TValue newValue);

        private void Target_ValueChanged(object sender, EventArgs e)
        {
            OnValueChanged((TValue)TargetObject.GetValue(TargetProperty));
        }
    }
}
