/*
 * Reads a station typed as text and turns it into a raw station on an alignment, along with that
 * station's equated display string. The text loses the drawing's station delimiter and is
 * converted to a number. If the alignment has station equations, StationEquationForm then treats
 * that number as equated and resolves it. The raw result must lie between the start and end
 * stations, compared at station precision. Any failure leaves RawStation at -999999 and
 * EquatedStation empty.
 */
using System;
using System.Windows.Forms;
namespace Autodesk.Civil.Custom.Utilities
{
    public class StationStringToRaw
    {
        internal double RawStation { get; set; }
        internal string EquatedStation { get; set; }

        /// <summary>
        /// When no range is given, the whole alignment is used.
        /// </summary>
        internal StationStringToRaw(string stationAsString, Autodesk.Civil.DatabaseServices.Alignment alignment)
            : this(stationAsString, alignment, alignment.StartingStation, alignment.EndingStation)
        {
        }

        internal StationStringToRaw(string stationAsString, Autodesk.Civil.DatabaseServices.Alignment alignment, double startStation, double endStation)
        {
            var ambientStgStation = C3DCOM.AeccDb.Settings.AlignmentSettings.AmbientSettings.StationSettings;
            
            try
            {
                //return -999999 if error converting
                RawStation = GetStationAsDouble(stationAsString, ambientStgStation);

            }
            catch
            {
                MessageBox.Show(LocalizedStrings.HorizontalAlignmentReport_Msg_NotValidStation);
                RawStation = -999999;
                EquatedStation = "";
                return;
            }

            if (alignment.StationEquations.Count > 0)
            {
                // The form's constructor does the lookup and any dialog, so ReturnRawStation is
                // ready as soon as it returns.
                var theForm = new StationEquationForm(RawStation, alignment);
                RawStation = theForm.ReturnRawStation;
            }

            if (RawStation != -999999)
            {
                // Both sides are rounded to the station display precision. For example, with
                // precision 2, an input of 1500.00 against an end of 1500.004 compares 1500.00
                // with 1500.00 and passes.
                if (Math.Round(RawStation, ambientStgStation.Precision.Value) < Math.Round(startStation, ambientStgStation.Precision.Value)
                    || Math.Round(RawStation, ambientStgStation.Precision.Value) > Math.Round(endStation, ambientStgStation.Precision.Value))
                {
                    MessageBox.Show(LocalizedStrings.HorizontalAlignmentReport_Msg_NotValidStation);
                    RawStation = -999999;
                    EquatedStation = "";
                    return;
                }
                else
                {
                    EquatedStation = alignment.GetStationStringWithEquations(RawStation);
                    return;
                }
            }
            else
            {
                // The form has already reported the error or the user cancelled, so only the
                // string is cleared here.
                EquatedStation = "";
            }
        }

        private double GetStationAsDouble(string equaStation, Autodesk.AECC.Interop.Land.IAeccSettingsStation settingsStation)
        {
            if (settingsStation == null)
            {
                settingsStation = C3DCOM.AeccDb.Settings.AlignmentSettings.AmbientSettings.StationSettings;
            }

            string delimiter = null;

            // Every occurrence of the delimiter is removed. For example, "12+50.00" with a plus
            // delimiter becomes "1250.00", which parses to 1250.
            delimiter = "+"; //if no station to parse, the default is ok because there will be no character to remove.

            switch (settingsStation.StationDelimiterCharacter.Value)
            {
                case Autodesk.AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterPlusSign:
                    delimiter = "+";
                    break;
                case Autodesk.AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterMinusSign:
                    delimiter = "-";
                    break;
                case Autodesk.AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterAutomatic:
                    delimiter = "+";
                    break;
                case Autodesk.AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterUnderscore:
                    delimiter = "_";
                    break;
                case Autodesk.AECC.Interop.Land.AeccStationDelimiterCharacterType.aeccStationDelimiterNone:
                    // With no delimiter setting, spaces are removed instead.
                    delimiter = " ";
                    break;
                default:
                    delimiter = "+";
                    break;
            }
            return Convert.ToDouble(equaStation.Replace(delimiter, ""));
        }
    }
}
