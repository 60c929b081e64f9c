namespace SiCommonGUI.ViewModel
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
	using System.Linq.Expressions;

	/// <summary>
	/// Deriving from DependencyObject gives instances the thread affinity of a WPF
	/// DispatcherObject.
	/// </summary>
	public abstract class SiCNotificationBase : DependencyObject, INotifyPropertyChanged, INotifyPropertyChanging
	{
		#region public events ...

		/// <summary>
		/// Event is sent to indicate that a property value has been changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Event is sent to indicate that a property value is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		#endregion

		#region protected methods ...

		/// <summary>
		/// Method will notify that a property value is about to change
		/// </summary>
		/// <param name="propertyName">Name of property that is about to change.</param>
		protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
		{
			PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
		}

		/// <summary>
		/// Method will notify that a property value has changed.
		/// </summary>
		/// <param name="propertyName">Name of property that has changed.</param>
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Method will notify all properties have changed.
		/// </summary>
		protected virtual void OnAllPropertiesChanged()
		{
			// An empty property name tells WPF bindings that all properties changed.
			OnPropertyChanged(string.Empty);
		}

		/// <summary>
		/// Set field value and notify if value changed.
		/// </summary>
		/// <typeparam name="TProperty">Type of property's value.</typeparam>
		/// <param name="field">Property's backing field.</param>
		/// <param name="value">Value property should have.</param>
		/// <param name="propertyName">Name of property.</param>
		/// <returns>True: Value of property's field updated. False: Value has been unchanged.</returns>
		protected bool SetField<TProperty>(ref TProperty field, TProperty value, [CallerMemberName] string propertyName = null)
		{
			// Uses the default equality of TProperty. Strings compare by value, and reference
			// types without an Equals override compare by reference. An equal value raises no
			// events.
			if (EqualityComparer<TProperty>.Default.Equals(field, value))
				return false;
			// PropertyChanging is raised before the assignment and PropertyChanged after it, so
			// handlers see the old value and then the new one.
			OnPropertyChanging(propertyName);
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}

		/// <summary>
		/// Notifies that the property the expression names, e.g. () => Name, has changed.
		/// </summary>
		protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> property)
		{
			OnPropertyChanged(((MemberExpression)property.Body).Member.Name);
		}

		/// <summary>
		/// Set field value and notify if value changed; the expression, e.g. () => Name, names the property.
		/// </summary>
		protected bool SetField<TProperty>(ref TProperty field, TProperty value, Expression<Func<TProperty>> property)
		{
			return SetField(ref field, value, ((MemberExpression)property.Body).Member.Name);
		}

		#endregion
	}
}
