/*
 * Tests the static state of SiCLanguageManager. The first test looks up texts across resource
 * dictionaries registered under the name Tests, and the second sets the culture and watches its
 * change event. The two Hashtable classes serve as the dictionaries and are passed by class name.
 */
using System.Collections;
using System.Globalization;
using FenraNo.Manager;
using Xunit;

namespace Tests.FenraNo
{
    public class SiCTestStrings : Hashtable
    {
        public SiCTestStrings()
        {
            Add("IDS_Test_Known", "Known text");
            // This key is also in SiCTestStringsLater, to show which dictionary wins.
            Add("IDS_Test_Both", "First dictionary");
        }
    }

    public class SiCTestStringsLater : Hashtable
    {
        public SiCTestStringsLater()
        {
            Add("IDS_Test_Both", "Later dictionary");
        }
    }

    public class LanguageManagerTests
    {
        [Fact]
        public void LanguageManagerLooksUpLoadedTextsAndFallsBackToTheDefault()
        {
            SiCLanguageManager.AddResourceDictionary("Tests", nameof(SiCTestStrings));
            SiCLanguageManager.AddResourceDictionary("Tests", nameof(SiCTestStringsLater));

            Assert.Equal("Known text", SiCLanguageManager.TranslateString("IDS_Test_Known", "default"));
            // The key is in both dictionaries, and the one added later supplies the text.
            Assert.Equal("Later dictionary", SiCLanguageManager.TranslateString("IDS_Test_Both"));
            Assert.Equal("default", SiCLanguageManager.TranslateString("IDS_Test_Missing", "default"));
            // Without a default argument, a missing key yields null.
            Assert.Null(SiCLanguageManager.TranslateString("IDS_Test_Missing"));
        }

        [Fact]
        public void LanguageManagerRaisesCultureChangedOnlyForAnotherCulture()
        {
            CultureInfo previous = SiCLanguageManager.CurrentCulture;
            // Picks a culture that differs from the current one, so the first assignment is a real
            // change.
            CultureInfo other = previous.Name == "de-DE" ? new CultureInfo("fr-FR") : new CultureInfo("de-DE");
            CultureInfo raised = null;
            int count = 0;
            System.EventHandler<CultureChangeEventArgs> handler = (s, e) => { raised = e.NewCultureInfo; count++; };
            SiCLanguageManager.CultureChanged += handler;
            try
            {
                SiCLanguageManager.CurrentCulture = other;
                // Assigning the same culture again must raise no second event.
                SiCLanguageManager.CurrentCulture = other;

                Assert.Equal(1, count);
                Assert.Equal(other, raised);
                Assert.Equal(other, CultureInfo.CurrentUICulture);
            }
            finally
            {
                SiCLanguageManager.CultureChanged -= handler;
                // Restores the shared static culture so later tests start from the previous state.
                SiCLanguageManager.CurrentCulture = previous;
            }
        }
    }
}
