using System.Windows;
using FenraNo.SelectionList;
using VelleVan.Consts;
using FenraNo.Collections;
using FenraNo.Converter;
using FenraNo;
using SiCommonGUI.Managers;
using VelleVan;
using SiCommonGUI.Converters;

namespace SiCommonGUI.Controls.SelectionList
{
    /// <summary>
    /// This delegate is used to decide whether an existing viewModel is the one you are looking for.
    /// </summary>
    /// <typeparam name="TInfo">The info type of the item</typeparam>
    /// <typeparam name="TViewModel">The viewModel type of the item</typeparam>
    /// <param name="info">The info object of the item</param>
    /// <param name="ViewModel">The viewModel we check</param>
    /// <returns>true if the viewModel is the one giving to the delegate. false otherwise.</returns>
    public delegate bool CompareInfoAndModel<TInfo, TViewModel>( TInfo info, TViewModel ViewModel )
        where TInfo : SiSListItemInfoBase;
}
