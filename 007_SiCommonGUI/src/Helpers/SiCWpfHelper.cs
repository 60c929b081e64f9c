/*
 * Static helpers that walk WPF element trees and animation resources. Child searches are recursive
 * and depth-first, over either LogicalTreeHelper or VisualTreeHelper children, and they return the
 * first match or lazily yield every match. Visual state lookups read the groups that
 * VisualStateManager attaches to an element, and the storyboard helpers scan only the storyboard's
 * direct children. Parent lookup climbs one level at a time through FindParentObject, which
 * TryFindParent calls repeatedly until a type matches or the top is reached.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SiCommonGUI.Helpers
{
	public static class SiCWpfHelper
	{

		/// <summary>
		/// Pre-order and lazy: each child is yielded before its descendants. Logical children that
		/// are not DependencyObjects, such as plain string content, are yielded but not descended
		/// into.
		/// </summary>
		public static IEnumerable EnumAllChildren(DependencyObject el)
		{
			foreach (var child in LogicalTreeHelper.GetChildren(el))
			{
				yield return child;
				if (child is DependencyObject)
				{
					foreach (var child2 in EnumAllChildren((DependencyObject)child))
					{
						yield return child2;
					}
				}
			}
		}
		/// <summary>
		/// Children that fail the filter are still descended into, so a matching element nested
		/// under a non-matching one is still found.
		/// </summary>
		public static IEnumerable<TFilter> EnumAllChildren<TFilter>(DependencyObject el)
		{
			foreach (var child in LogicalTreeHelper.GetChildren(el))
			{
				if (child is TFilter)
				{
					yield return (TFilter)child;
				}
				if (child is DependencyObject)
				{
					foreach (var child2 in EnumAllChildren<TFilter>((DependencyObject)child))
					{
						yield return child2;
					}
				}
			}
		}

		/// <summary>
		/// Only descendants are tested, never obj itself. The whole subtree of child i is searched
		/// before child i+1, and the method returns null when nothing matches.
		/// </summary>
		public static TChildItem FindVisualChild<TChildItem>(DependencyObject obj) where TChildItem : DependencyObject
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(obj, i);

				if (child != null && child is TChildItem)
					return (TChildItem)child;

				else
				{
					TChildItem childOfChild = FindVisualChild<TChildItem>(child);

					if (childOfChild != null)
						return childOfChild;
				}
			}

			return null;
		}

		/// <summary>
		/// Unlike the overload above, depObj itself is tested first, so a root that matches by type
		/// and name is returned.
		/// </summary>
		public static TChildItem FindVisualChild<TChildItem>(DependencyObject depObj, string childName)
	  where TChildItem : DependencyObject
		{
			if (depObj == null) return null;

			if (depObj is TChildItem && GetElementName(depObj) == childName)
				return depObj as TChildItem;

			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

				TChildItem childItem = FindVisualChild<TChildItem>(child, childName);

				if (childItem != null)
					return childItem;
			}

			return null;
		}

		public static TChildItem FindLogicalChild<TChildItem>(DependencyObject depObj, string childName)
	   where TChildItem : DependencyObject
		{
			if (depObj == null) return null;

			if (depObj is TChildItem && GetElementName(depObj) == childName)
				return depObj as TChildItem;

			var children = LogicalTreeHelper.GetChildren(depObj);
			foreach (object child in children)
			{
				// A logical child that is not a DependencyObject becomes null through the cast and
				// is stopped by the null check on entry.
				TChildItem childItem = FindLogicalChild<TChildItem>(child as DependencyObject, childName);

				if (childItem != null)
					return childItem;
			}

			return null;
		}

		/// <summary>
		/// Only FrameworkElement and FrameworkContentElement carry a Name here; any other object
		/// yields null.
		/// </summary>
		private static string GetElementName(DependencyObject obj)
		{
			FrameworkElement fe = obj as FrameworkElement;
			if (fe != null) return fe.Name;
			FrameworkContentElement fce = obj as FrameworkContentElement;
			return fce != null ? fce.Name : null;
		}





	/// <summary>
	/// A null or empty group name searches every group in order. A named group stops at the first
	/// group with that name and returns its result even when that result is null.
	/// </summary>
	public static VisualState FindVisualState(FrameworkElement frameworkElement, string visualState, string visualStateGroup)
	{
		if (frameworkElement == null)
		{
			throw new ArgumentNullException("frameworkElement");
		}
		if (visualState == null)
		{
			throw new ArgumentNullException("visualState");
		}
		IList groups = VisualStateManager.GetVisualStateGroups(frameworkElement);
		if (groups == null || groups.Count == 0)
		{
			return null;
		}


		if (String.IsNullOrEmpty(visualStateGroup))
		{
			foreach (VisualStateGroup group in groups)
			{
				VisualState state = FindVisualState(group, visualState);
				if (state != null)
				{
					return state;
				}
			}
		}
		else
		{
			foreach (VisualStateGroup group in groups)
			{
				if (group.Name == visualStateGroup)
				{
					return FindVisualState(group, visualState);
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Because this is an iterator, the ArgumentNullException is raised only when enumeration
	/// begins, not at the call.
	/// </summary>
	public static IEnumerable<VisualState> EnumVisualStates(FrameworkElement frameworkElement)
	{
		if (frameworkElement == null)
		{
			throw new ArgumentNullException("frameworkElement");
		}
		IList groups = VisualStateManager.GetVisualStateGroups(frameworkElement);

		if (groups != null)
		{
			foreach (VisualStateGroup group in groups)
			{
				foreach (VisualState element in group.States)
				{
					yield return element;

				}

			}
		}
	}



	public static VisualState FindVisualState(FrameworkElement frameworkElement, string visualState)
	{
		return FindVisualState(frameworkElement, visualState, null);
	}

	/// <summary>
	/// Linear search by exact name; the first state that matches wins.
	/// </summary>
	private static VisualState FindVisualState(VisualStateGroup group, string visualState)
	{

		foreach (VisualState state in group.States)
		{
			if (state.Name == visualState)

				return state;
		}
		return null;


	}

		/// <summary>
		/// Only the storyboard's top-level timelines are checked, and the first one of type T whose
		/// Name equals name is returned.
		/// </summary>
		public static T GetAnimationTimeLine<T>(Storyboard storyboard, string name) where T : AnimationTimeline
		{
			foreach (var child in storyboard.Children)
			{
				if (child is T)
				{
					T obj = (T)child;
					if (name == obj.Name)
					{
						return obj;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the live KeyFrames list of the first key-frame animation with that name, or
		/// null.
		/// </summary>
		public static IList GetAnimationKeyFrames(Storyboard storyboard, string name)
		{
			foreach (var child in storyboard.Children)
			{
				if (child is IKeyFrameAnimation)
				{
					Timeline obj = child;
					if (name == obj.Name)
					{
						return ((IKeyFrameAnimation)obj).KeyFrames;
					}
				}
			}
			return null;
		}

		public static IEnumerable<TKeyFrameAnimation> EnumerateAnimationTimeLines<TKeyFrameAnimation>(Storyboard storyboard) where TKeyFrameAnimation : IKeyFrameAnimation
		{
			foreach (var child in storyboard.Children)
			{
				if (child is TKeyFrameAnimation)
				{
					yield return (TKeyFrameAnimation)(IKeyFrameAnimation)child;
				}
			}
		}

		/// <summary>
		/// Flattens the key frames in storyboard order, then in key-frame order within each
		/// animation, keeping only those of type TKeyFrame.
		/// </summary>
		public static IEnumerable<TKeyFrame> EnumerateAnimationKeyFrames<TKeyFrame>(Storyboard storyboard) where TKeyFrame : IKeyFrame
		{
			foreach (var child in storyboard.Children)
			{
				if (child is IKeyFrameAnimation)
				{
					foreach (var KeyFrame in ((IKeyFrameAnimation)child).KeyFrames)
					{
						if (KeyFrame is TKeyFrame)
						{
							yield return (TKeyFrame)KeyFrame;
						}
					}
				}
			}
		}


		/// <summary>
		/// Never returns child itself; for example, a Button inside a Grid inside a Window, asked
		/// for Window, climbs Grid and then Window.
		/// </summary>
		public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
		{
			//get parent item
			DependencyObject parentObject = FindParentObject(child);

			//we've reached the end of the tree
			if (parentObject == null) return null;

			//check if the parent matches the type we're looking for
			T parent = parentObject as T;
			if (parent != null)
			{
				return parent;
			}
			else
			{
				//use recursion to proceed with next level
				return TryFindParent<T>(parentObject);
			}
		}

		/// <summary>
		/// A ContentElement tries ContentOperations first, then its logical Parent, and never falls
		/// through to the visual tree. A FrameworkElement without a logical parent falls back to
		/// VisualTreeHelper.
		/// </summary>
		public static DependencyObject FindParentObject(this DependencyObject child)
		{
			//We can't traverse the tree for an empty object
			if (child == null)
				return null;

			//get parent item
			ContentElement contentElement = child as ContentElement;
			if (contentElement != null)
			{
				DependencyObject parent = ContentOperations.GetParent(contentElement);
				if (parent != null)
				{
					return parent;
				}

				FrameworkContentElement fce = contentElement as FrameworkContentElement;
				return fce != null ? fce.Parent : null;
			}

			//if it's not a ContentElement, try the logical parent of a FrameworkElement
			FrameworkElement fe = child as FrameworkElement;
			if (fe != null)
			{
				DependencyObject parent = fe.Parent;
				if (parent != null)
				{
					return parent;
				}
			}

			//We tried to work with it as both an FE and CE, but couldn't find the parent.
			// Let's try one more time using the Visual Tree
			return VisualTreeHelper.GetParent(child);
		}



	}
}
