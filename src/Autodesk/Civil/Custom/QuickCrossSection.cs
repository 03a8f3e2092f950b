using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.Civil.ApplicationServices;
using Autodesk.Civil.DatabaseServices;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Autodesk.Civil.Custom
{
    internal class QuickCrossSection
    {
        /// <summary>
        /// Asks for the working mode and the points of a fence, the left and right swath surfaces,
        /// the sample frequency, the section view styles and where to put the views. It builds an
        /// alignment from the first point to the last and a sample line at every multiple of the
        /// frequency along it, reaching on each side the point farthest on that side. Each sample
        /// line samples both surfaces and gets a section view.
        /// </summary>
        public void CreateQuickCrossSection()
        {
            var doc = AcadApp.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var ed = doc.Editor;

            // The message shows its own [Mode2/Mode3] list. The display names are the keywords'
            // long form.
            var modeOptions = new PromptKeywordOptions("\n" + LocalizedStrings.QuickCrossSectionMode);
            modeOptions.AppendKeywordsToMessage = false;
            modeOptions.Keywords.Add(LocalizedStrings.QuickCrossSectionKeyword3P, LocalizedStrings.QuickCrossSectionKeyword3P, LocalizedStrings.QuickCrossSectionKeyword3P_DisplayName);
            modeOptions.Keywords.Add(LocalizedStrings.QuickCrossSectionKeywordMultiple, LocalizedStrings.QuickCrossSectionKeywordMultiple, LocalizedStrings.QuickCrossSectionKeywordMultiple_DisplayName);
            PromptResult modeResult = ed.GetKeywords(modeOptions);
            if (modeResult.Status != PromptStatus.OK) return;

            // Both modes start with three points. Mode3 then takes one more point at a time until
            // Enter.
            var fence = new List<Point3d>();
            foreach (string prompt in new[] { LocalizedStrings.QuickCrossSectionPoint1, LocalizedStrings.QuickCrossSectionPoint2, LocalizedStrings.QuickCrossSectionPoint3 })
            {
                PromptPointResult pointResult = ed.GetPoint("\n" + prompt);
                if (pointResult.Status != PromptStatus.OK) return;
                fence.Add(pointResult.Value);
            }
            if (modeResult.StringResult == LocalizedStrings.QuickCrossSectionKeywordMultiple)
            {
                var nextOptions = new PromptPointOptions("\n" + LocalizedStrings.QuickCrossSectionNextPoint);
                nextOptions.AllowNone = true;
                PromptPointResult nextResult;
                while ((nextResult = ed.GetPoint(nextOptions)).Status == PromptStatus.OK) fence.Add(nextResult.Value);
                if (nextResult.Status == PromptStatus.Cancel) return;
                ed.WriteMessage("\n" + LocalizedStrings.QuickCrossSectionPause);
            }

            // The first surface of each pick, or of each list when Enter opens it.
            var leftSurfaceIds = Utilities.SelectionUtilities.SelectTinSurface("\n" + LocalizedStrings.QuickCrossSectionLeftSwath, LocalizedStrings.SurfacefromEntities_Msg_NoTiNSurfaces);
            if (leftSurfaceIds.Count == 0) return;
            var rightSurfaceIds = Utilities.SelectionUtilities.SelectTinSurface("\n" + LocalizedStrings.QuickCrossSectionRigthSwath, LocalizedStrings.SurfacefromEntities_Msg_NoTiNSurfaces);
            if (rightSurfaceIds.Count == 0) return;

            var frequencyOptions = new PromptDoubleOptions("\n" + LocalizedStrings.QuickCrossSectionFrequency);
            frequencyOptions.AllowZero = false;
            frequencyOptions.AllowNegative = false;
            PromptDoubleResult frequencyResult = ed.GetDouble(frequencyOptions);
            if (frequencyResult.Status != PromptStatus.OK) return;

            var styles = new Utilities.SelectSectionViewStyles();
            styles.ShowDialog();
            if (styles.canceled) return;

            // A style name that the drawing lacks (typed, or none in an empty list) is named and
            // the command ends before anything is created.
            CivilDocument civilDoc = CivilApplication.ActiveDocument;
            string missingStyle = !civilDoc.Styles.SectionStyles.Contains(styles.sectionStyle) ? styles.sectionStyle
                                : !civilDoc.Styles.SectionViewStyles.Contains(styles.sectionViewStyle) ? styles.sectionViewStyle
                                : !civilDoc.Styles.SectionViewBandSetStyles.Contains(styles.sectionViewBandStyleSet) ? styles.sectionViewBandStyleSet : null;
            if (missingStyle != null)
            {
                ed.WriteMessage("\n" + missingStyle + ": " + LocalizedStrings.NOT_FOUND);
                return;
            }

            // Enter puts the views beside the fence.
            var insertionOptions = new PromptPointOptions("\n" + LocalizedStrings.QuickCrossSectionInsertionPoint);
            insertionOptions.AllowNone = true;
            PromptPointResult insertionResult = ed.GetPoint(insertionOptions);
            if (insertionResult.Status == PromptStatus.Cancel) return;

            // Offsets are measured in plan, to the left of the line from the first point to the
            // last. Both ends lie on it, so neither swath is below zero.
            Point3d start = fence[0], end = fence[fence.Count - 1];
            Vector3d direction = new Vector3d(end.X - start.X, end.Y - start.Y, 0).GetNormal();
            double leftSwath = fence.Max(p => direction.CrossProduct(start.GetVectorTo(p)).Z);
            double rightSwath = -fence.Min(p => direction.CrossProduct(start.GetVectorTo(p)).Z);
            Point3d insertion = insertionResult.Status == PromptStatus.OK ? insertionResult.Value
                                                                          : new Point3d(fence.Max(p => p.X) + leftSwath + rightSwath, fence.Min(p => p.Y), 0);

            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    // The styles are found by name, all of them there, before anything is created.
                    ObjectId sectionStyleId = civilDoc.Styles.SectionStyles[styles.sectionStyle];
                    ObjectId sectionViewStyleId = civilDoc.Styles.SectionViewStyles[styles.sectionViewStyle];
                    ObjectId bandSetId = civilDoc.Styles.SectionViewBandSetStyles[styles.sectionViewBandStyleSet];

                    ObjectId alignmentId = Alignment.Create(civilDoc, "Quick Cross Section", ObjectId.Null, db.Clayer, ObjectId.Null, ObjectId.Null);
                    Alignment alignment = (Alignment)tr.GetObject(alignmentId, OpenMode.ForWrite);
                    alignment.Entities.AddFixedLine(start, end);

                    // The same surface picked for both sides is sampled once.
                    ObjectId groupId = SampleLineGroup.Create("Quick Cross Section", alignmentId);
                    SampleLineGroup group = (SampleLineGroup)tr.GetObject(groupId, OpenMode.ForWrite);
                    foreach (SectionSource source in group.GetSectionSources())
                    {
                        if (source.SourceId == leftSurfaceIds[0] || source.SourceId == rightSurfaceIds[0])
                        {
                            source.IsSampled = true;
                            source.StyleId = sectionStyleId;
                        }
                    }

                    // The views stand in a row, each twice the sample line's length from the one
                    // before.
                    for (int i = 0; i * frequencyResult.Value <= alignment.Length + Tolerance.Global.EqualPoint; i++)
                    {
                        double station = alignment.StartingStation + i * frequencyResult.Value;
                        string name = alignment.GetStationStringWithEquations(station);
                        ObjectId sampleLineId = SampleLine.Create(name, groupId, station, leftSwath, rightSwath);
                        SectionView.Create(name, sampleLineId, new Point3d(insertion.X + 2 * i * (leftSwath + rightSwath), insertion.Y, insertion.Z), sectionViewStyleId, bandSetId);
                    }
                    tr.Commit();
                }
            }
        }
    }
}
