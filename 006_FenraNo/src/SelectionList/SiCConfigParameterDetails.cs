using System.ComponentModel;
using VelleVan.Consts;

namespace FenraNo.SelectionList
{
    /// <summary>
    /// The details of the configuration parameter picked in a parameter list: its header,
    /// description and help text.
    /// </summary>
    public class SiCConfigParameterDetails : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Header { get; private set; }

        public string Description { get; private set; }

        public string HelpText { get; private set; }

        public void SetParameterDetails(SiSConfigParametersInfo info)
        {
            Header = info.m_sHeader;
            Description = info.m_sDescription;
            HelpText = info.m_sHelpText;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }
}
