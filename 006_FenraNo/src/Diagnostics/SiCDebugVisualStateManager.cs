/*
 * Extends the visual state manager so that, once the base implementation has performed a state
 * change, it can trace the change when development logging is on. The base result is computed
 * first and returned unchanged, so tracing never affects which state is entered. The message names
 * the control, the requested state, the transition flag, the result and the group. At the finer
 * trace level it also lists every state group under the template root, with each group's current
 * state shown in brackets.
 */
using System.Text;
using System.Windows;

namespace FenraNo.Diagnostics
{
    /// <summary>
    ///     A version of the VisualStateManager that prints debug messages when states change if debug logging is enabled.
    /// </summary>
    public class SiCDebugVisualStateManager : VisualStateManager
    {
        #region Overrides of VisualStateManager

        /// <summary>
        ///     Overridden. Adds tracing if debug logging is enabled.
        /// </summary>
        protected override bool GoToStateCore(FrameworkElement control, FrameworkElement stateGroupsRoot,
            string stateName,
            VisualStateGroup group, VisualState state, bool useTransitions)
        {
            // The base call runs first so that the logged success value reflects the transition
            // that actually happened.
            var success = base.GoToStateCore(control, stateGroupsRoot, stateName, group, state, useTransitions);

            if (SiCLogger.IsDevelopmentLoggingEnabled)
            {
                // The trace level for this manager is set to Debug on every logged call, before
                // the checks below read it back.
                SiCDebugHelper.SetTraceLevel(this, SiEDebugReason.Debug);

                if (SiCDebugHelper.GetTraceLevel(this) <= SiEDebugReason.Debug)
                {
                    var sb = new StringBuilder();

                    sb.AppendFormat("{0}: GotoState('{1}', '{2}') = {3} in Group '{4}'",
                        SiCDebugHelper.IndentifyObject(control),
                        stateName, useTransitions, success, group.Name);

                    // The per-group listing is added only at a level at or below Filter, one line
                    // per group, e.g. "  VisualStateGroup CommonStates: Normal, [MouseOver],
                    // Pressed".
                    if (SiCDebugHelper.GetTraceLevel(this) <= SiEDebugReason.Filter)
                    {
                        foreach (VisualStateGroup stateGroup in GetVisualStateGroups(stateGroupsRoot))
                        {
                            sb.AppendLine();
                            sb.Append("  VisualStateGroup ");
                            sb.Append(stateGroup.Name);
                            sb.Append(": ");
                            // Empty before the first state so that the list has no leading comma.
                            var separator = "";

                            foreach (VisualState VisualState in stateGroup.States)
                            {
                                sb.Append(separator);
                                separator = ", ";

                                if (VisualState == stateGroup.CurrentState)
                                {
                                    sb.Append('[');
                                    sb.Append(VisualState.Name);
                                    sb.Append(']');
                                }
                                else
                                {
                                    sb.Append(VisualState.Name);
                                }
                            }
                        }
                    }

                    // The builder is passed as the single format argument, so the whole
                    // accumulated text becomes one trace message.
                    SiCDebugHelper.TraceMessage(this, "{0}", sb);
                }
            }

            return success;
        }

        #endregion
    }
}
