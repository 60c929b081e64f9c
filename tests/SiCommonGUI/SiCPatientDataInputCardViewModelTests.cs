/*
 * Round-trips patient data through SiCMessageServer. A start message posted for a patient is taken
 * from the server and sent back into a card view model, which fills its fields from it. ApplyData
 * on that card then posts a new start message, which a second card reads. The collection attribute
 * keeps these tests from running in parallel with other tests in the same collection.
 */
using System;
using SiCommonGUI.ViewModel;
using SiMessageServer;
using VelleVan;
using VelleVan.Consts;
using Xunit;

namespace Tests.SiCommonGUI
{
    [Collection("SiMessageServer")]
    public class SiCPatientDataInputCardViewModelTests
    {
        private static SiCPatientDataInputCardViewModel Show(IntPtr message)
        {
            var card = new SiCPatientDataInputCardViewModel();
            // Connecting before Send and disconnecting in the finally block limits the card's
            // subscription to this one message, even when the assertion fails.
            card.ConnectToMessageHandler();
            try
            {
                Assert.True(SiCMessageServer.Send("SiCAPIMessageGUIPatientShowDetailsLevel2", message));
            }
            finally
            {
                card.DisconnectFromMessageHandler();
            }
            return card;
        }

        private static IntPtr Sent()
        {
            // Takes the next queued message from the server and expects it to be the
            // patient-modify start message.
            Assert.True(SiCMessageServer.TryTake(out string messageType, out IntPtr message));
            Assert.Equal("SiCAPIMessageWorkflowActionPatientModifyStart", messageType);
            return message;
        }

        [Fact]
        public void CardShowsThePatientAndSendsTheEnteredValuesWithIt()
        {
            var patient = new SiSPatient { m_LastName = "Doe", m_LastNameError = "required", m_ExtId = "P-7" };
            SiCAPIMessageManager.Instance.Post(new SiCAPIMessageWorkflowActionPatientModifyStart(patient));

            SiCPatientDataInputCardViewModel card = Show(Sent());

            Assert.Equal("Doe", card.LastName.Value);
            Assert.True(card.LastName.HasError);
            Assert.Equal("P-7", card.PatientId.Value);
            Assert.Equal(string.Empty, card.FirstName.Value);
            Assert.False(card.FirstName.HasError);

            card.FirstName.Value = "John";
            card.ApplyData();
            SiCPatientDataInputCardViewModel echo = Show(Sent());

            Assert.Equal("John", echo.FirstName.Value);
            Assert.Equal("Doe", echo.LastName.Value);
            Assert.Equal("P-7", echo.PatientId.Value);
        }
    }
}
