/*
 * Creates SiCDynamicGuiObject through reflection and checks that a second update carrying update
 * actions merges the nested item: the Count written by that update is read back through Mid.
 */
using System;
using FenraNo.Base;
using VelleVan.Consts;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCDynamicGuiObjectTests
    {
        public class Inner : SiSItemInfoBase
        {
            public int m_iCount;
        }

        public class Mid : SiSItemInfoBase
        {
            public Inner m_inner;
        }

        private class Top
        {
            public Mid m_Mid;
        }

        // The class is internal.
        private static SiCDynamicObject Create()
        {
            // With throwOnError set to true, a name that no longer resolves fails here. The true
            // passed to CreateInstance allows a non-public constructor.
            return (SiCDynamicObject)Activator.CreateInstance(Type.GetType("SiCommonGUI.Data.SiCDynamicGuiObject, SiCommonGUI", true), true);
        }

        [Fact]
        public void UpdateOfAnItemMergesTheItemNestedInIt()
        {
            var data = Create();
            data.Initialize(typeof(Top));
            data.Update(new Top { m_Mid = new Mid { eMsgAction = SiEMessageAction.Create, m_inner = new Inner { m_iCount = 1 } } });

            data.Update(new Top { m_Mid = new Mid { eMsgAction = SiEMessageAction.Update, m_inner = new Inner { eMsgAction = SiEMessageAction.Update, m_iCount = 2 } } });

            Assert.Equal(2, data.Get<Mid>("Mid").m_inner.m_iCount);
        }
    }
}
