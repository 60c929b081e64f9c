/*
 * Base for samples kept in a counter group. Init copies the group's lock object and a name, and
 * derived classes implement Reset and the snapshot cycle of CalcSnapShot followed by OnSnapShot.
 * Change notification goes through PropertyChanged, where a shared null-name argument tells bound
 * views that every property changed. Close drops all subscribers.
 */
using System.ComponentModel;

namespace FenraNo.Diagnostics
{
    public abstract class SiCSampleCollection : INotifyPropertyChanged
    {
        /// <summary>
        /// A null property name is the standard INotifyPropertyChanged signal that all properties
        /// changed, so one shared instance serves every such notification.
        /// </summary>
        protected static readonly PropertyChangedEventArgs PropertyChangedEventArgsForAll =
            new PropertyChangedEventArgs(null);

        internal abstract void CalcSnapShot(double timeFactor);
        internal abstract void OnSnapShot(bool fireNewSnapshot);
        internal abstract void Reset();


        internal void Init(SiCEventCounterGroup group, string name)
        {
            LockObject = group.LockObject;
            Name = name;
        }

        /// <summary>
        ///     Gets or sets the lock object.
        /// </summary>
        public object LockObject { get; private set; }


        public string Name { get; private set; }

        internal virtual void Close()
        {
            PropertyChanged = null;
        }

        /// <summary>
        ///     Gets the text version of this class.
        /// </summary>
        public string Text => ToString();


        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnAllPropertyChanged()
        {
            OnPropertyChanged(PropertyChangedEventArgsForAll);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            // Copying the handler to a local means an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            var temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, args);
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var temp = PropertyChanged;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
