/*
 * Checks the GUI element keys: value equality and hashing in a dictionary, the filter rule for
 * keys without ID, the text round trip through the converter, and item lookup in menu data.
 */
using System.Collections.Generic;
using VelleVan.Consts;
using Xunit;

namespace Tests.VelleVanParts
{
    public class SiCGuiElementKeyTests
    {
        [Fact]
        public void KeysWithTheSamePartsAreEqualAndFindTheSameEntry()
        {
            var menus = new Dictionary<SiCMenuKey, string>();
            menus[new SiCMenuKey(SiEMenuTarget.ESWP, SiEMenuTargetKind.Command, "job1")] = "menu";

            var sameKey = new SiCMenuKey(SiEMenuTarget.ESWP, SiEMenuTargetKind.Command, "job1");
            Assert.True(menus.ContainsKey(sameKey));
            Assert.True(sameKey == new SiCMenuKey(SiEMenuTarget.ESWP, SiEMenuTargetKind.Command, "job1"));
            Assert.False(menus.ContainsKey(new SiCMenuKey(SiEMenuTarget.ESWP, SiEMenuTargetKind.Command, "job2")));
            // A selection-list key with the same target number, kind number and ID is still not
            // equal, so the key's type takes part in Equals.
            Assert.False(sameKey.Equals(new SiCSelectionListKey((SiESelectionTarget)sameKey.GetTargetInt(), (SiESelectionTargetKind)sameKey.GetTargetKindInt(), "job1")));
        }

        [Fact]
        public void OnlyTheUpFilterLetsAKeyWithoutIdMatchAKeyWithId()
        {
            var pattern = new SiCMenuKey(SiEMenuTarget.ESWP, SiEMenuTargetKind.Command);
            var menu = new SiCMenuKey(SiEMenuTarget.ESWP, SiEMenuTargetKind.Command, "job1");

            // With the Up filter, a key without ID matches a key with ID; with None, or in the
            // reverse direction, it does not.
            Assert.True(pattern.MatchByFilter(menu, SiEGuiKeyFilter.eGuiKeyFilter_Up));
            Assert.False(pattern.MatchByFilter(menu, SiEGuiKeyFilter.None));
            Assert.False(menu.MatchByFilter(pattern, SiEGuiKeyFilter.eGuiKeyFilter_Up));
        }

        [Fact]
        public void AKeyReadBackFromItsTextEqualsTheKey()
        {
            // The ID contains a comma, so the round trip checks that ToString and FromString keep
            // such an ID whole.
            var key = new SiCMenuKey(SiEMenuTarget.Guis_SecondaryStepmenu, SiEMenuTargetKind.ActiveObject, "a,b");

            Assert.Equal(key, SiCGuiElementKeyConverter.FromString(key.ToString(), typeof(SiCMenuKey)));
        }

        [Fact]
        public void AMenuWithoutAnItemListContainsNoItem()
        {
            var menu = new SiSMessageGUIMenuData { menuKey = new SiCMenuKey(SiEMenuTarget.ESWP, SiEMenuTargetKind.Command, "job1") };

            Assert.Equal(-1, menu.ContainsItem(SiEMenuItemFunction.eMIF_WaitIndicator));
        }
    }
}
