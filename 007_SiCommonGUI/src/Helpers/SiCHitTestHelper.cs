using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SiCommonGUI.Helpers
{
    /// <summary>
    /// Hit test helpful on any UIElement like ListBox item etc. The class
    /// supports testing whether an object is contained and returning the first
    /// found item in a list of special type.
    /// </summary>
    public class SiCHitTestHelper
    {
        /// <summary>
        /// Results are collected in the filter rather than the result callback, because the filter
        /// sees every visual including non-hit-testable containers.
        /// </summary>
        private List<DependencyObject> _hitList = new List<DependencyObject>();
        private UIElement _hitRoot;
        private Point _hitPosition;

        private DependencyObject _hitObject;
        private Type _hitType;

        /// <summary>
        /// Hit test at the given position below the given root element.
        /// </summary>
        /// <param name="hitRoot"></param>
        /// <param name="hitPosition"></param>
        public SiCHitTestHelper(UIElement hitRoot, Point hitPosition)
        {
            _hitRoot = hitRoot;
            _hitPosition = hitPosition;
        }

        /// <summary>
        /// Check, if a given DependencyObject is hit in the current given hit position
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool HitsElement(DependencyObject obj)
        {
            _hitObject = obj;
            _hitType = null;

            this.DoHitTest();

            if (_hitList.Count > 0) return true;

            return false;
        }

        /// <summary>
        /// Matches exact runtime types only; subclasses of type are not collected.
        /// </summary>
        private List<DependencyObject> GetHitElementList(Type type)
        {
            _hitObject = null;
            _hitType = type;

            this.DoHitTest();

            return _hitList;
        }

        private void DoHitTest()
        {
            _hitList.Clear();
            // A small ellipse instead of a point tolerates sub-pixel offsets at element edges.
            VisualTreeHelper.HitTest(_hitRoot, this.HitTestFilter, this.HitTestCallback,
                                     new GeometryHitTestParameters(new EllipseGeometry(_hitPosition, 1.0, 1.0)));
        }

        private HitTestFilterBehavior HitTestFilter(DependencyObject o)
        {
            if(_hitObject != null)
            {
                if (Object.ReferenceEquals(o, _hitObject))
                {
                    _hitList.Add(o);
                    // Skipping children stops the walk from descending into a matched element, so
                    // each match is listed once.
                    return HitTestFilterBehavior.ContinueSkipChildren;
                }
            }
            else if(_hitType != null)
            {
                if (o.GetType() == _hitType)
                {
                    _hitList.Add(o);
                    return HitTestFilterBehavior.ContinueSkipChildren;
                }
            }

            return HitTestFilterBehavior.Continue;
        }
        /// <summary>
        /// Nothing is gathered here; matching happens in the filter.
        /// </summary>
        private HitTestResultBehavior HitTestCallback(HitTestResult result)
        {
            return HitTestResultBehavior.Continue;
        }
    }
}
