using System.ComponentModel;

namespace FenraNo.Base
{
    /// <summary>
    /// An object held by a parent that follows its property changes.
    /// </summary>
    public interface SiIChildObject : INotifyPropertyChanged
    {
        object Parent { get; set; }
    }
}
