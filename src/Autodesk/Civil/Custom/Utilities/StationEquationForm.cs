/*
 * Turns an equated station on an alignment into the raw station or stations that carry it. The
 * constructor builds the alignment's station equation breakpoints sorted by raw station, then
 * checks each span between neighbouring breakpoints for the equated station. With no match it
 * reports an error, and with one match it returns at once. With several matches it shows itself as
 * a modal dialog so the user can pick one. Callers read ReturnRawStation once the constructor
 * returns, and -999999 there means no station was found or chosen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Civil.DatabaseServices;

namespace Autodesk.Civil.Custom.Utilities
{
    public partial class StationEquationForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Breakpoints sorted by raw station, with the alignment's start and end added as the first
        /// and last entries by CreateStationEquationArray.
        /// </summary>
        List<StationEq> stationEquationList = new List<StationEq>();
        /// <summary>
        /// CompareTo compares only RawStation, so List.Sort puts the breakpoints in order along the
        /// alignment.
        /// </summary>
        internal class StationEq : System.IComparable<StationEq>
        {
            internal double RawStation { get; set; }
            internal double EqStationBack { get; set; }
            internal double EqStationAhead { get; set; }
            internal StationEquationType EqStationType { get; set; }

            public int CompareTo(StationEq other)
            {
                return this.RawStation.CompareTo(other.RawStation);
            }
        }

        /// <summary>
        /// The raw stations that match EquatedStation, sorted ascending. Row i in the list view
        /// comes from entry i here, and btnOkay_Click depends on that.
        /// </summary>
        List<double> foundRawStations = new List<double>();

        internal StationEquationForm(double equatedStation, Autodesk.Civil.DatabaseServices.Alignment alignment)
        {
            InitializeComponent();
            this.EquatedStation = equatedStation;
            // EquatedStation has to be set first, because FindRawStations reads it.
            FindRawStations(alignment);
            if (foundRawStations.Count == 0)
            {
                this.ReturnRawStation = -999999;
                ReportUtilities.ACADMsgBox(LocalizedStrings.HorizontalAlignmentReport_Msg_NotValidStation);
                return;
            }
            if (foundRawStations.Count == 1)
            {
                this.ReturnRawStation = foundRawStations[0];
                return;
            }
            // This is set before the dialog opens, so closing the window any way other than OK
            // leaves -999999 as the result.
            this.ReturnRawStation = -999999;
            this.ShowDialog();
        }


        [System.ComponentModel.DefaultValue(0)]
        internal double ReturnRawStation { get; set; }

        [System.ComponentModel.DefaultValue(0)]
        internal double EquatedStation { get; set; }

        private void StationEquationForm_Load(object sender, EventArgs e)
        {
            // OK stays disabled until a row is selected, so btnOkay_Click always has a selection
            // to read.
            this.btnOkay.Enabled = false;
            foreach (var stat in foundRawStations)
            {
                var item = new ListViewItem(FormatDistSettings(stat));
                // Every row shows the same equated station in its second column, because all
                // matches share it.
                item.SubItems.Add(FormatDistSettings(EquatedStation));
                this.lvDuplicateStations.Items.Add(item);
            }
        }

        private string FormatDistSettings(double distance)
        {
            var stgDist = C3DCOM.AeccDb.Settings.AlignmentSettings.AmbientSettings.DistanceSettings;
            return FormattingUtilities.FormatDistance(distance, stgDist.Unit.Value, stgDist.Precision.Value, stgDist.Rounding.Value, stgDist.Sign.Value, false);
        }

        private void lvDuplicateStations_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnOkay.Enabled = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.ReturnRawStation = -999999;
            this.Close();
        }

        private void btnOkay_Click(object sender, EventArgs e)
        {
            // MultiSelect is false, so the loop runs at most once. lvi.Index gives the matching
            // entry in foundRawStations.
            foreach (ListViewItem lvi in this.lvDuplicateStations.SelectedItems)
            {
                ReturnRawStation = foundRawStations[lvi.Index];
            }
            this.Close();
        }

        private void CreateStationEquationArray(Autodesk.Civil.DatabaseServices.Alignment alignment)
        {
            stationEquationList.Clear();

            // At the start breakpoint the raw and equated stations are both the starting station,
            // and the station increases from there.
            StationEq startEq = new StationEq();
            startEq.RawStation = alignment.StartingStation;
            startEq.EqStationAhead = alignment.StartingStation;
            startEq.EqStationBack = alignment.StartingStation;
            startEq.EqStationType = StationEquationType.Increasing;
            stationEquationList.Add(startEq);

            foreach (Autodesk.Civil.DatabaseServices.StationEquation item in alignment.StationEquations)
            {
                StationEq tmpEq = new StationEq();
                tmpEq.RawStation = item.RawStationBack;
                tmpEq.EqStationBack = item.StationBack;
                tmpEq.EqStationAhead = item.StationAhead;
                tmpEq.EqStationType = item.EquationType;
                stationEquationList.Add(tmpEq);

            }
            // The list is sorted before the last item is read, so the end extrapolation starts
            // from the equation with the highest raw station.
            stationEquationList.Sort();//sorts by rawstation.
            StationEq endEq = new StationEq();
            StationEq lastItemInList = stationEquationList[stationEquationList.Count - 1];
            endEq.RawStation = alignment.EndingStation;
            if (lastItemInList.EqStationType == StationEquationType.Increasing)
            {
                // The end is extrapolated in the direction the last equation runs. For example,
                // with a last raw station of 1000, an ahead station of 5000 and an end of 1500,
                // this gives 5500 if increasing or 4500 if decreasing.
                endEq.EqStationBack = lastItemInList.EqStationAhead + (alignment.EndingStation - lastItemInList.RawStation);

            }
            else
            {
                endEq.EqStationBack = lastItemInList.EqStationAhead - (alignment.EndingStation - lastItemInList.RawStation);
            }
            endEq.EqStationAhead = endEq.EqStationBack;
            endEq.EqStationType = StationEquationType.Increasing;
            stationEquationList.Add(endEq);
            stationEquationList.Sort();

        }

        private void FindRawStations(Autodesk.Civil.DatabaseServices.Alignment alignment)
        {
            CreateStationEquationArray(alignment);
            foundRawStations.Clear();
            // Each neighbouring pair of breakpoints bounds one span, so the loop stops at the
            // second-to-last entry.
            for (int i = 0; i <= stationEquationList.Count - 2; i++)
            {
                StationEq itemBack = stationEquationList[i];
                StationEq itemAhead = stationEquationList[i + 1];

                if (itemBack.EqStationType == StationEquationType.Increasing)
                {
                    // In an increasing span, the raw station is the distance past the span's ahead
                    // station added to its raw start. For example, a span starting at raw 1000 and
                    // ahead 5000, with an equated station of 5200, gives raw 1200.
                    if (EquatedStation >= itemBack.EqStationAhead && EquatedStation <= itemAhead.EqStationBack)
                    {
                        foundRawStations.Add(EquatedStation - itemBack.EqStationAhead + itemBack.RawStation);
                    }
                }
                else //Decreasing
                {
                    // In a decreasing span the bounds swap, and the distance is measured back from
                    // the ahead station. For example, ahead 5000 and an equated station of 4800
                    // from raw 1000 gives raw 1200.
                    if (EquatedStation >= itemAhead.EqStationBack && EquatedStation <= itemBack.EqStationAhead)
                    {
                        foundRawStations.Add(itemBack.EqStationAhead - EquatedStation + itemBack.RawStation);
                    }
                }

            }
            this.foundRawStations.TrimExcess();
            this.foundRawStations.Sort();
            return;
        }
    }
}
