/*
 * Checks how Configuration reads settings lines: which values it accepts, the order in which it
 * lists filters, how it splits model lines into blocks, and what it keeps after a bad line. Each
 * test builds its input with PLines and reads it through Read, which reports whether a message box
 * appeared and closes it so the test does not block.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WelsaTro.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// Builds a Configuration from the lines, closing any message box that it shows, and
        /// tells whether one was shown.
        /// </summary>
        private static Configuration Read(out bool boxShown, params string[] lines)
        {
            bool shown = false;
            // A Windows Forms timer raises Tick on this thread only while a message loop runs,
            // such as the modal loop of a box the constructor shows.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                // The open forms are copied to a list first because closing one removes it from
                // Application.OpenForms during the loop. shown is set only when at least one form
                // is open.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    shown = true;
                    form.Close();
                }
            };
            timer.Start();
            Configuration configuration = new Configuration(new List<string>(lines));
            // Disposing stops the timer so it cannot fire during a later test.
            timer.Dispose();
            boxShown = shown;
            return configuration;
        }

        private static string[] PLines(int count)
        {
            // For example, PLines(2) gives "P,1,A,0.5" and "P,2,A,0.5".
            return Enumerable.Range(1, count).Select(n => "P," + n + ",A,0.5").ToArray();
        }

        [Fact]
        public void ReadsSettingsAndListsFiltersInLineOrder()
        {
            Configuration c = Read(out bool boxShown,
                "APPLYFILTER,1", "CALCULATEHELIX,1", "CALCULATEHELIX,true", "REMOVEDUPLICATES, 1",
                "HYDROTABLE,KD", "PREFIXID,AMP", "SAVEFILE,out", "MODELANGLE,120", "MODELTYPE,2",
                "HYDROMOMENTANGLE,99.5", "MISSMATCH,1,3", "UNKNOWN,7",
                "SCORE,10.5,90", "PEPLENTH,10,30", "MASS,1000.25,2500", "NETCHARGE,-2,4",
                "HYDROMOMENT,0.1,1.5", "HYDROPHOBICITY,0.5,2.5", "DF,1,4", "IP,5.5,11",
                "AGGREGATION,-10,40", "HELIX,0.2,0.8");

            // The second CALCULATEHELIX line overrides the first, and "true" does not count as
            // set. " 1" with a leading space leaves REMOVEDUPLICATES false, and the UNKNOWN line
            // raises no box.
            Assert.False(boxShown);
            Assert.True(c.APPLYFILTER);
            Assert.False(c.CALCULATEHELIX);
            Assert.False(c.REMOVEDUPLICATES);
            Assert.False(c.APPLYMODEL);
            Assert.Equal(new[] { "KD", "AMP", "out" }, new[] { c.HYDROTABLE, c.PREFIXID, c.SAVEFILE });
            Assert.Equal(new[] { 120, 2, 1, 3, 10, 30, -2, 4 },
                new[] { c.MODELANGLE, c.MODELTYPE }.Concat(c.MISSMATCH).Concat(c.PEPLENTH).Concat(c.NETCHARGE));
            Assert.Equal(99.5, c.HYDROMOMENTANGLE);
            Assert.Equal(new[] { 10.5, 90, 1000.25, 2500, 0.1, 1.5, 0.5, 2.5, 1, 4, 5.5, 11, -10, 40, 0.2, 0.8 },
                c.SCORE.Concat(c.MASS).Concat(c.HYDROMOMENT).Concat(c.HYDROPHOBICITY)
                    .Concat(c.DF).Concat(c.IP).Concat(c.AGGREGATION).Concat(c.HELIX));
            // Only the range filters appear, in the order of their lines; MISSMATCH and PEPLENTH
            // are read but not listed.
            Assert.Equal(new[] { "SCORE", "MASS", "NETCHARGE", "HYDROMOMENT", "HYDROPHOBICITY", "DF", "IP", "AGGREGATION", "HELIX" },
                c.FILTERSTOAPLLY);
        }

        [Fact]
        public void ModelIsSplitIntoBlocksOfElevenOnlyWhenApplied()
        {
            string[] pLines = PLines(24);
            Configuration applied = Read(out bool boxShown, pLines.Concat(new[] { "PEPLENTH,18,24", "APPLYMODEL,1" }).ToArray());

            Assert.False(boxShown);
            Assert.Equal(24, applied.MODEL.Count);
            // Twenty-four lines give blocks of 11, 11 and 2.
            Assert.Equal(3, applied.padroes.Count);
            Assert.Equal(pLines.Take(11), (List<string>)applied.padroes[0]);
            Assert.Equal(pLines.Skip(11).Take(11), (List<string>)applied.padroes[1]);
            Assert.Equal(pLines.Skip(22), (List<string>)applied.padroes[2]);

            Configuration notApplied = Read(out boxShown, pLines);
            Assert.False(boxShown);
            Assert.Equal(24, notApplied.MODEL.Count);
            Assert.Empty(notApplied.padroes);
        }

        [Fact]
        public void ErrorsShowTheBoxAndKeepWhatWasReadBefore()
        {
            Configuration shortModel = Read(out bool boxShown,
                PLines(23).Concat(new[] { "APPLYMODEL,1", "PEPLENTH,18,24", "PREFIXID,AMP" }).ToArray());
            // Twenty-three model lines with PEPLENTH up to 24 show the box, while 24 in the
            // previous test did not. PREFIXID on the last line is still kept.
            Assert.True(boxShown);
            Assert.Equal("AMP", shortModel.PREFIXID);
            Assert.Equal(23, shortModel.MODEL.Count);
            Assert.Empty(shortModel.padroes);

            Configuration oneValue = Read(out boxShown, "PREFIXID,AMP", "MASS,1000", "SAVEFILE,out", "APPLYFILTER,1");
            Assert.True(boxShown);
            Assert.Equal("AMP", oneValue.PREFIXID);
            // A MASS line with one value shows the box and leaves 1000 as the first value beside
            // 3000.
            Assert.Equal(new double[] { 1000, 3000 }, oneValue.MASS);
            Assert.Empty(oneValue.FILTERSTOAPLLY);
            // SAVEFILE and APPLYFILTER come after the bad MASS line and do not take the values on
            // their lines.
            Assert.Equal("RESULTS", oneValue.SAVEFILE);
            Assert.False(oneValue.APPLYFILTER);
        }
    }
}
