using System.Threading.Tasks;
using SiCommonGUI.Controller;
using SiCommonPortalInterface;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCPortalStepMenuCommandTests
    {
        [Fact]
        public void ExecuteHandsTypeAndSelectabilityToTheAsyncHandler()
        {
            var command = new SiCPortalStepMenuCommand
            {
                Type = SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_TOOTH,
                IsSelectable = false
            };
            SiEPortalStepMenuItemFunction? type = null;
            bool? selectable = null;
            command.ExecuteAsyncCommand += (t, s) => { type = t; selectable = s; return Task.CompletedTask; };

            command.Execute("Ok");

            Assert.Equal(SiEPortalStepMenuItemFunction.SI_FUNCTYPE_PORTAL_PREPARATION_TOOTH, type);
            Assert.False(selectable);
        }
    }
}
