/*
 * Builds GUI portal control data for a standalone patient-data session that points at a local web
 * service. It converts that data into the controller's control data through the internal
 * SiCPortalDataConverter and initializes a SiCPortalController with it. The test then expects
 * success, the client ID carried through under the patient-data client type, and a
 * close-application request mapped to the shutdown event.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SiCommonPortalController;
using SiCommonPortalInterface;
using VelleVan.Consts;
using Xunit;

namespace Tests.SiCommonGUI
{
    public class SiCPortalDataConverterTests
    {
        // The converter is internal to 007; its methods are static and touch no WPF type.
        private static object Call(string method, params object[] args) =>
            Assembly.Load("SiCommonGUI").GetType("SiCommonGUI.ConnectPortal.SiCPortalDataConverter")
                .GetMethod(method, Array.ConvertAll(args, a => a.GetType())).Invoke(null, args);

        [Fact]
        public void PatientDataClientCreatedByTheCoreIsInitializedAndAddressable()
        {
            using (var server = new SiCPortalServerStandIn())
            {
                var data = new SiSMessageGUIPortalControlData
                {
                    sPortalClientId = "client-1",
                    m_infoConfig = new SiSPortalComConfigInfo { m_lstInfoDongle = new List<SiSPortalComDongleInfo>() },
                    m_infoConfigGui = new SiSPortalComConfigGuiInfo
                    {
                        m_ePortalManagerSessionType = SiEPortalManagerSessionType.SI_PORTAL_MANAGER_SESSION_TYPE_STANDALONE_PATIENTDATA,
                        m_sWebServiceURL = server.BaseAddress.ToString()
                    },
                    m_infoProduct = new SiSPortalComProductInfo()
                };
                var controlData = new SiCPortalControlData();
                // The converter writes into controlData, whose m_infoProduct then builds the
                // controller.
                Call("ConvertControlDataCerecToClient", data, controlData);
                var controller = new SiCPortalController(controlData.m_infoProduct);

                SiEPortalControlMessage result = controller.Initialize(controlData, new SiCPortalEnvironmentData(), null);

                Assert.Equal(SiEPortalControlEvent.SI_PORTAL_CONTROL_EVENT_SUCCEED, Call("Convert", result));
                Assert.Equal("client-1", controller.GetPortalClientId(SiEPortalClientType.SI_PORTAL_CLIENT_TYPE_PATIENTDATA));
                // This converts a message value directly, without going through the controller.
                Assert.Equal(SiEPortalControlEvent.SI_E_CONTROL_EVENT_SHUTDOWN, Call("Convert", SiEPortalControlMessage.CLOSE_APPLICATION_REQUEST));
            }
        }
    }
}
