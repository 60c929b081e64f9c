/*
 * Drives SiCUITransformationManager through its mode and lock rules and records each
 * TransformationModeChanged event. With Bottom disabled, the active transformation stays None even
 * when the second argument is true. LockTransformation blocks a change unless that argument is
 * true.
 */
using System.Collections.Generic;
using SiCommonGUI.Managers;
using Xunit;
using Transformation = SiCommonGUI.Managers.SiCUITransformationManager.SiEWindowTransformation;
using Mode = SiCommonGUI.Managers.SiCUITransformationManager.SiETransformationMode;

namespace Tests.SiCommonGUI
{
    public class SiCUITransformationManagerTests
    {
        [Fact]
        public void DisabledBottomExtensionStaysHiddenAndChangesAreAnnounced()
        {
            var manager = new SiCUITransformationManager();
            var announced = new List<Transformation>();
            manager.TransformationModeChanged += (s, e) => announced.Add(e.Trans);

            manager.SetTransformationMode(Transformation.Bottom, Mode.Disabled);
            manager.SetTransformation(Transformation.Bottom, true);
            Assert.Equal(Transformation.None, manager.GetActiveTransformation());

            manager.SetTransformationMode(Transformation.Bottom, Mode.Explicit);
            manager.SetTransformation(Transformation.Bottom);
            Assert.Equal(Transformation.Bottom, manager.GetActiveTransformation());
            // Four calls give three events, expected as None, None, and then Bottom once Bottom is
            // active.
            Assert.Equal(new[] { Transformation.None, Transformation.None, Transformation.Bottom }, announced);
        }

        [Fact]
        public void LockedTransformationChangesOnlyWhenTheLockIsIgnored()
        {
            var manager = new SiCUITransformationManager { LockTransformation = true };

            manager.SetTransformation(Transformation.Top);
            Assert.Equal(Transformation.None, manager.GetActiveTransformation());

            manager.SetTransformation(Transformation.Top, true);
            Assert.Equal(Transformation.Top, manager.GetActiveTransformation());
        }
    }
}
