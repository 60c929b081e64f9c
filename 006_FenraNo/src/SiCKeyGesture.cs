using System.Windows.Input;

namespace FenraNo
{
    /// <summary>
    /// A key with modifiers. Unlike <see cref="KeyGesture"/> it takes any key, also none: a gesture
    /// of <see cref="Key.None"/> matches while exactly its modifiers are held.
    /// </summary>
    public class SiCKeyGesture : InputGesture
    {
        public SiCKeyGesture(Key key, ModifierKeys modifiers = ModifierKeys.None, SiEActivationTrigger activationTrigger = SiEActivationTrigger.OnDown)
        {
            CurrentKey = key;
            Modifiers = modifiers;
            CurrentActivationTrigger = activationTrigger;
        }

        public Key CurrentKey { get; private set; }

        public ModifierKeys Modifiers { get; private set; }

        public SiEActivationTrigger CurrentActivationTrigger { get; private set; }

        public override bool Matches(object targetElement, InputEventArgs inputEventArgs)
        {
            if (!(inputEventArgs is KeyEventArgs args) || Keyboard.Modifiers != Modifiers)
            {
                return false;
            }
            Key key = args.Key == Key.System ? args.SystemKey : args.Key;
            return CurrentKey == Key.None || key == CurrentKey;
        }
    }
}
