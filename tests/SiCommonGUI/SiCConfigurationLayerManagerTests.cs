/*
 * Uses the shared SiCConfigurationLayerManager instance. SelectedItem is expected to follow the
 * most recently added item still in Items and to become null once Items is empty again.
 */
using SiCommonGUI.Controls.CrystalLayer;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCConfigurationLayerManagerTests
    {
        [Fact]
        public void LastAddedContentHasTheFocusUntilItIsRemoved()
        {
            var layer = SiCConfigurationLayerManager.Instance;
            object first = new object(), second = new object();

            layer.Items.Add(first);
            layer.Items.Add(second);
            Assert.Same(second, layer.SelectedItem);

            layer.Items.Remove(second);
            Assert.Same(first, layer.SelectedItem);

            layer.Items.Remove(first);
            Assert.Null(layer.SelectedItem);
        }
    }
}
