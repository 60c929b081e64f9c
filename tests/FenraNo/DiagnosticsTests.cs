/*
 * Exercises two diagnostic helpers: an event counter whose snapshots turn counts into rates, and a
 * formatter that renders an object's fields as "Name = value" text. The counter tests drive
 * snapshots through the owning group and watch the counter's events. The formatter tests vary the
 * verbosity and check which default-valued fields appear.
 */
using System.Collections.Generic;
using FenraNo;
using FenraNo.Diagnostics;
using Xunit;

namespace Tests.FenraNo
{
    public class DiagnosticsTests
    {
        /// <summary>
        /// Zero is never assigned and keeps 0, so it shows which verbosities print default values;
        /// Empty plays the same part for an empty string.
        /// </summary>
        private class Message
        {
            public int Count;
            public int Zero;
            public string Text;
            public string Empty;
        }

        private class ListMessage
        {
            public List<string> Items;
        }

        [Fact]
        public void EventCounterGivesRatePerSecondAndRestarts()
        {
            var group = new SiCEventCounterGroup();
            SiCEventCounter counter = group.Add(new SiCEventCounter(), "Frames");
            var reported = new List<double>();
            counter.NewSnapShot += (s, e) => reported.Add(e.Value);
            for (int i = 0; i < 30; i++)
            {
                counter++;
            }

            // The expected 60 is the 30 counted events times the argument 2. The second snapshot
            // finds the count restarted and reports 0.
            group.SnapShot(2);
            group.SnapShot(2);

            Assert.Equal(new[] { 60.0, 0.0 }, reported);
            Assert.Equal(0, counter.SnapShot);
        }

        [Fact]
        public void EventCounterNotifiesOnlyWhenTheSnapshotChanged()
        {
            var group = new SiCEventCounterGroup();
            SiCEventCounter counter = group.Add(new SiCEventCounter(), "Frames");
            int changes = 0;
            counter.PropertyChanged += (s, e) => changes++;

            counter.Increment();
            // One increment per interval gives the same value twice, so the second snapshot leaves
            // the value unchanged and raises no PropertyChanged.
            group.SnapShot(1);
            counter.Increment();
            group.SnapShot(1);

            Assert.Equal(1, changes);
        }

        [Fact]
        public void MessageMemberFormatListsMembersAndOmitsDefaults()
        {
            // The default verbosity leaves out Zero (0) and Empty (""), while set values print as
            // Name = value.
            string text = SiCMessageMemberFormat.MemberToString(new Message { Count = 5, Text = "ok", Empty = "" });

            Assert.Contains("Count = 5", text);
            Assert.Contains("Text = ok", text);
            Assert.DoesNotContain("Zero", text);
            Assert.DoesNotContain("Empty", text);
        }

        [Fact]
        public void MessageMemberFormatShowsEverythingWhenAsked()
        {
            string text = SiCMessageMemberFormat.MemberToString(new Message { Empty = "" }, false, SiCMessageMemberFormat.OutputVerbosity.Everything);

            Assert.Contains("Zero = 0", text);
            Assert.Contains("Empty = ", text);
        }

        [Fact]
        public void MessageMemberFormatSkipsNullListItems()
        {
            // The null entry is not printed among the quoted items, but the reported length still
            // counts all three entries.
            string text = SiCMessageMemberFormat.MemberToString(new ListMessage { Items = new List<string> { "a", null, "b" } });

            Assert.Contains("\"a\"", text);
            Assert.Contains("\"b\"", text);
            Assert.Contains("Length: 3", text);
        }

        [Fact]
        public void MessageMemberFormatOmitsOnlyTheChosenDefaults()
        {
            // OmitNullValues drops only the null Text. Unlike the default verbosity, it still
            // prints the zero int and the empty string.
            string text = SiCMessageMemberFormat.MemberToString(new Message { Empty = "" }, false, SiCMessageMemberFormat.OutputVerbosity.OmitNullValues);

            Assert.Contains("Zero = 0", text);
            Assert.Contains("Empty = ", text);
            Assert.DoesNotContain("Text", text);
        }
    }
}
