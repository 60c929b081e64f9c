/*
 * Extends WPF's RoutedUICommand with two flags, Enabled and Active, whose setters ask the
 * CommandManager to re-query command state when a value changes, plus an action object that is
 * null unless a subclass overrides it.
 */
using System.Windows.Input;

namespace SiCommonGUI.Commands {
    public abstract class SiCCommandBase : RoutedUICommand {
        private bool enabled;    
        public bool Enabled {
            get => enabled;
            set { 
                // Only a real change calls InvalidateRequerySuggested, so setting the same value
                // again causes no extra re-query of bound controls.
                if (enabled != value) {
                    enabled = value;
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        private bool active;
        public bool Active {
            get {
                return active;
            } 
            set {
                if (active != value) { 
                    active = value;
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }

        public SiCCommandBase(string text, string name, System.Type ownerType) : base(text, name, ownerType) { 
            enabled = true;
            active = false;
        }

        /// <summary>
        /// The fields are written directly, so no re-query is requested during construction.
        /// </summary>
        public SiCCommandBase(string text, string name, System.Type ownerType, bool enabled, bool active) : base(text, name, ownerType) { 
            this.enabled = enabled;
            this.active = active;
        }

        public virtual object GetActionObject() {
            return null;
        }
    }
}
