using System;
using System.Windows.Input;
using FenraNo.Commands;

namespace FenraNo.Bindings
{
    /// <summary>
    /// An input binding that holds its command weakly, so a window's bindings do not keep the
    /// command's owner alive. Once the command is collected the binding does nothing.
    /// </summary>
    public class SiCWeakInputBinding : InputBinding
    {
        private readonly WeakReference _command;

        public SiCWeakInputBinding(ICommand command, InputGesture gesture)
        {
            _command = new WeakReference(command);
            Gesture = gesture;
            Command = new SiCRelayCommand(
                parameter => (_command.Target as ICommand)?.Execute(parameter),
                parameter => _command.Target is ICommand target && target.CanExecute(parameter));
        }

        /// <summary>
        /// Whether the command still lives.
        /// </summary>
        public bool IsAlive()
        {
            return _command.IsAlive;
        }

        /// <summary>
        /// Whether this binding runs <paramref name="command"/>.
        /// </summary>
        public bool CompareCommand(ICommand command)
        {
            return ReferenceEquals(_command.Target, command);
        }
    }
}
