/*
 * Drives the StarNet DAT-to-FBK conversion dialog from start to finish and checks the field-book
 * lines it writes. Each test passes DAT text to Convert. Convert opens an empty drawing with that
 * file, sets the dialog's radio buttons inside a form callback, and presses the two browse buttons
 * and then OK. It then runs the command that shows the dialog and reads back the FBK. The callback
 * must be registered before Host.Command, because the command is what shows the form. Most
 * assertions skip the first two lines, the UNITS and SCALE FACTOR header, which the first two
 * tests show in full.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Civil.Custom;
using Xunit;

namespace Tests
{
    public class StarNetTests
    {
        /// <summary>
        /// Searches nested controls too (the true argument) and takes the first match, so an
        /// unknown name throws at the [0] index instead of returning null.
        /// </summary>
        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        /// <summary>
        /// The cast means a name that belongs to a non-button control throws InvalidCastException.
        /// </summary>
        static void Click(Form form, string name) => ((Button)Find(form, name)).PerformClick();

        // Converts the DAT as the dialog's OK does, with the radio buttons named checked first; the
        // source and destination are picked with the ... buttons, answered on the command line.
        static string[] Convert(string dat, params string[] settings)
        {
            // The old FBK is removed first, so a run that writes nothing fails at ReadAllLines
            // instead of passing on an earlier test's output; File.Delete does not throw when the
            // file is absent.
            string fbk = Path.Combine(Host.Folder, "survey.fbk");
            File.Delete(fbk);
            // The answers follow the click order below: the DAT path returned by Host.Write first,
            // then survey.fbk.
            Host.Open(Host.Empty, Host.Write("survey.dat", dat), "survey.fbk");
            // The handler only takes effect when Host.Command below shows the form.
            Host.OnForm<ConvertStarNetDATtoFBK>(form =>
            {
                // With no names given, the dialog's defaults stay in force, which the defaults
                // test relies on.
                foreach (string name in settings)
                    ((RadioButton)Find(form, name)).Checked = true;
                Click(form, "btnDATFileLocation");
                Click(form, "btnFBKFileLocation");
                // OK comes last, because it converts with the paths and options set above.
                Click(form, "btnOK");
            });
            // The form handler runs inside this call, so the FBK has been written by the time it
            // returns.
            Host.Command("AeccConvertStarNetDATtoFBK");
            return File.ReadAllLines(fbk);
        }

        // Defaults: 3D, north-east, At-From-To, slope distance and zenith, US feet. The sideshot is
        // taken at 11 from 10, so it follows the first traverse setup.
        [Fact]
        public void DatConvertsToFbkWithTheDefaults()
        {
            // Traces: 40-30-15 becomes 40.3015. An M row 1-2-4 with heights 5.0/5.5 becomes STN 2
            // 5.0, PRISM 5.5, BS 1 and then AD VA 4. A T row's observation is written against the
            // next row's point and description (T 11's angle goes to 12 TRAV2), and TE 13 closes
            // with STN 13, BS 12 and a remark.
            string[] fbk = Convert(
                "# StarNet job with every record kind\n" +
                "C 1 5000.00 10000.00 100.00 'CP1\n" +
                "C 2 5100.00 10000.00 101.00 'CP2\n" +
                "P 3 40-30-15 105-10-20 1500.0 'GPS\n" +
                "M 1-2-4 90-00-00 100.00 89-30-00 5.0/5.5 'IP\n" +
                "A 2-1-5 45-15-30\n" +
                "D 1-5 250.00 1.2/1.4 'FENCE\n" +
                "V 1-5 88-45-00\n" +
                "TB 10\n" +
                "T 11 120-00-00 300.00 90-10-00 5.1/5.2 'TRAV1\n" +
                "T 12 200-30-00 280.50 89-50-00 5.3/5.4 'TRAV2\n" +
                "TE 13 'ENDMON\n" +
                "SS 10-11-100 45-00-00 50.00 91-00-00 'SIDE\n");

            Assert.Equal(new[]
            {
                "UNITS USFOOT DMS",
                "SCALE FACTOR 1.0000",
                "! StarNet job with every record kind",
                "NEZ 1 5000.00 10000.00 100.00 CP1",
                "NEZ 2 5100.00 10000.00 101.00 CP2",
                "LAT LONG 3 40.3015 105.1020 0 GPS",
                "MOD ELEV 3 1500.0",
                "STN 2 5.0",
                "PRISM 5.5",
                "BS 1",
                "AD VA 4 90.0000 100.00 89.3000 IP",
                "STN 1 1.2",
                "PRISM 1.4",
                "BS 2",
                "AD VA 5 45.1530 250.00 88.4500 FENCE",
                "STN 11 5.1",
                "PRISM 5.2",
                "BS 10",
                "AD VA 12 120.0000 300.00 90.1000 TRAV2",
                "AD VA 100 45.0000 50.00 91.0000 SIDE",
                "STN 12 5.3 TRAV2",
                "PRISM 5.4",
                "BS 11",
                "AD VA 13 200.3000 280.50 89.5000 ENDMON",
                "STN 13 ENDMON",
                "BS 12",
                "! Traverse ended at 13",
            }, fbk);
        }

        [Fact]
        public void TwoDimensionalWritesNoElevationsHeightsOrVerticals()
        {
            // The M row has no heights, so in 2D STN carries none and no PRISM line appears;
            // output keeps input order, so the C row's NE line comes last.
            string[] fbk = Convert(
                "M 1-2-4 90-00-00 100.00 'IP\n" +
                "C 1 5000.00 10000.00 'CP1\n", "rb2D");

            Assert.Equal(new[] { "UNITS USFOOT DMS", "SCALE FACTOR 1.0000", "STN 2", "BS 1", "AD 4 90.0000 100.00 IP", "NE 1 5000.00 10000.00 CP1" }, fbk);
        }

        [Fact]
        public void EastNorthIsWrittenNorthFirstAndElevationDifferenceAsIs()
        {
            // With rbEastNorth, C 1 10000.00 5000.00 is read east first and written as NEZ 1
            // 5000.00 10000.00. With rbHorizDistElevDiff, the fourth value -1.25 goes into AD VD
            // unchanged instead of being read as a zenith angle.
            string[] fbk = Convert(
                "M 1-2-4 90-00-00 100.00 -1.25 5.0/5.5 'IP\n" +
                "C 1 10000.00 5000.00 100.00 'CP1\n", "rbEastNorth", "rbHorizDistElevDiff");

            Assert.Equal(new[] { "STN 2 5.0", "PRISM 5.5", "BS 1", "AD VD 4 90.0000 100.00 -1.25 IP", "NEZ 1 5000.00 10000.00 100.00 CP1" }, fbk.Skip(2));
        }

        // Angles: decimal seconds lose their dot, a minus stays in front, plain decimals pass. A #
        // starts a comment line, or cuts the rest of a line; an unknown code becomes a remark.
        [Fact]
        public void AnglesCommentsAndUnsupportedCodes()
        {
            // Traces: 12-34-56.7 becomes 12.34567 and -5-06-07 becomes -5.0607. Point 4 ends with
            // 0 and no description, because the # cut the rest of its line.
            string[] fbk = Convert(
                "# field notes, second day\n" +
                "P 3 12-34-56.7 -5-06-07 1500.0 'GPS\n" +
                "P 4 40.5 -105.25 1490.0 # checked twice\n" +
                "X 7 1.0 2.0\n");

            Assert.Equal(new[]
            {
                "! field notes, second day",
                "LAT LONG 3 12.34567 -5.0607 0 GPS",
                "MOD ELEV 3 1500.0",
                "LAT LONG 4 40.5 -105.25 0",
                "MOD ELEV 4 1490.0",
                "! DAT data code X is unsupported",
            }, fbk.Skip(2));
        }

        [Fact]
        public void DescriptionsOfLinesNarrowerThanALaterLineAreKept()
        {
            // The C rows are shorter than the P and M rows after them, and each still keeps IRON;
            // 45-30-15.5 becomes 45.30155.
            string[] fbk = Convert(
                "C 100 2000.000 3000.000 250.000 'IRON\n" +
                "C 101 2150.000 3000.000 251.500 'IRON\n" +
                "P 102 45-30-15.5 122-10-05 75.250 'GPS\n" +
                "M 100-101-201 47-12-30 120.55 91-02-10 5.2/5.0 'PIN\n");

            Assert.Equal(new[]
            {
                "NEZ 100 2000.000 3000.000 250.000 IRON",
                "NEZ 101 2150.000 3000.000 251.500 IRON",
                "LAT LONG 102 45.30155 122.1005 0 GPS",
                "MOD ELEV 102 75.250",
                "STN 101 5.2",
                "PRISM 5.0",
                "BS 100",
                "AD VA 201 47.1230 120.55 91.0210 PIN",
            }, fbk.Skip(2));
        }

        [Fact]
        public void FileWithoutDescriptionsConverts()
        {
            // With no heights, STN and PRISM get 0, and with no descriptions every line ends at
            // its last number.
            string[] fbk = Convert(
                "C 1 5000.00 10000.00 100.00\n" +
                "C 2 5100.00 10000.00 101.00\n" +
                "M 1-2-3 90-00-00 100.00 89-00-00\n");

            Assert.Equal(new[] { "NEZ 1 5000.00 10000.00 100.00", "NEZ 2 5100.00 10000.00 101.00", "STN 2 0", "PRISM 0", "BS 1", "AD VA 3 90.0000 100.00 89.0000" }, fbk.Skip(2));
        }

        // Sideshots taken from a measurement setup follow its first measurement, once.
        [Fact]
        public void SideshotsOfAMeasurementSetupFollowIt()
        {
            // Both M rows share the 1-2 setup, yet each writes its own STN/PRISM/BS block. SS
            // 1-2-100 appears once, after the observation to 4, and not after the one to 6.
            string[] fbk = Convert(
                "M 1-2-4 90-00-00 100.00 89-30-00 5.0/5.5 'IP\n" +
                "M 1-2-6 180-00-00 80.00 90-30-00 5.0/5.5 'IP2\n" +
                "SS 1-2-100 45-00-00 50.00 91-00-00 'SIDE\n");

            Assert.Equal(new[]
            {
                "STN 2 5.0", "PRISM 5.5", "BS 1", "AD VA 4 90.0000 100.00 89.3000 IP", "AD VA 100 45.0000 50.00 91.0000 SIDE",
                "STN 2 5.0", "PRISM 5.5", "BS 1", "AD VA 6 180.0000 80.00 90.3000 IP2",
            }, fbk.Skip(2));
        }

        // A distance, an angle in 3D and a traverse setup read the row after them; as the file's
        // last row they convert without it.
        [Theory]
        [InlineData("C 1 5000.00 10000.00 'CP1\nA 2-1-5 45-15-30\nD 1-5 250.00 'FENCE\n", "NE 1 5000.00 10000.00 CP1|STN 1|BS 2|AD 5 45.1530 250.00 FENCE", "rb2D")]
        [InlineData("A 2-1-5 45-15-30\n", "STN 1 0|PRISM 0|BS 2", "rb3D")]
        [InlineData("TB 10\nT 11 120-00-00 300.00 90-10-00 5.1/5.2 'TRAV1\n", "STN 11 5.1|PRISM 5.2|BS 10|AD VA  120.0000 300.00 90.1000", "rb3D")]
        public void ALastRowConvertsWithoutTheRowAfterIt(string dat, string rows, string adjustment)
        {
            // rows is the expected output joined by |. In the 2D case, A and the final D row
            // combine into one AD line. In the second case, a lone A in 3D writes only its setup,
            // with heights 0. In the third case, the last T row has no next row, so AD VA gets an
            // empty point number and no description, which leaves two spaces.
            Assert.Equal(rows.Split('|'), Convert(dat, adjustment).Skip(2));
        }

        [Fact]
        public void EmptyFileShowsTheErrorAndWritesNoFile()
        {
            // Only the DAT browse prompt is answered here; the FBK path is typed straight into the
            // text box.
            string fbk = Path.Combine(Host.Folder, "empty.fbk");
            string message = null;
            Host.Open(Host.Empty, Host.Write("empty.dat", ""));
            Host.OnForm<ConvertStarNetDATtoFBK>(form =>
            {
                Click(form, "btnDATFileLocation");
                Find(form, "txtFBKFilePathName").Text = fbk;
                // Registered before OK because OK shows the message box; the handler stores its
                // text and closes it so the dialog can continue.
                Host.OnForm(f => f.Text == LocalizedStrings.MsgForm_Title, box => { message = Host.MessageText(box); box.Close(); });
                Click(form, "btnOK");
                // Closes the dialog after the failed OK so the command can return.
                form.Close();
            });
            Host.Command("AeccConvertStarNetDATtoFBK");

            Assert.Equal("DAT File is invalid", message);
            Assert.False(File.Exists(fbk));
        }
    }
}
