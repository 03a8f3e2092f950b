/*
 * Finds the high and low points of selected Civil 3D TIN surfaces inside an optional polyline
 * boundary and records them as COGO points in two point groups per surface. DrawHighLowPoints runs
 * the prompts, creates two temporary layers and a temporary watershed surface style, and then for
 * each surface calls AddHighLowPointGroups followed by CreateHighLowPoints, once for "Low" and
 * once for "High". CreateHighLowPoints builds a flat TIN from the boundary and a volume surface
 * that compares it with the selected surface, runs watershed analysis, and turns the DBPoints it
 * gets from ExplodeSurface into COGO points. The methods pass state through instance fields: the
 * style, the current point groups and the noneBoundary flag are set early and read later. The
 * temporary layers and style are removed only after every surface has been handled.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.EditorInput;

using AcadApp = Autodesk.AutoCAD.ApplicationServices.Application;

using Autodesk.AECC.Interop.Land;
using Autodesk.Civil.ApplicationServices;
using AeccPoint = Autodesk.AECC.Interop.Land.AeccPoint;
using AeccPointGroup = Autodesk.AECC.Interop.Land.AeccPointGroup;
using Autodesk.AutoCAD.Geometry;

using Autodesk.AECC.Interop.UiLand;
using Autodesk.Civil.Settings;
using DBPoint = Autodesk.AutoCAD.DatabaseServices.DBPoint;
using Point2d = Autodesk.AutoCAD.Geometry.Point2d;
using TinSurface = Autodesk.Civil.DatabaseServices.TinSurface;

namespace Autodesk.Civil.Custom
{
    internal partial class SurfaceHighLowPoints
    {
        /// <summary>
        /// COM 3D polyline rebuilt from the boundary on each CreateHighLowPoints call; it serves as
        /// the flat surface's breakline and outer boundary and is erased at the end of that call.
        /// </summary>
        private AutoCAD.Interop.Common.Acad3DPolyline acad3DBoundary;
        /// <summary>
        /// Temporary TIN built only from the boundary; each CreateHighLowPoints call creates a new
        /// one and erases it before returning.
        /// </summary>
        private AeccTinSurface flatSurface;
        /// <summary>
        /// Volume surface built with the flat surface as base and the selected surface as
        /// comparison; its watershed analysis gives the low points.
        /// </summary>
        private AeccTinVolumeSurface lowPointVolumeSurface;
        /// <summary>
        /// Volume surface built with the base and comparison swapped, so high ground becomes
        /// depressions and the watershed analysis can find it.
        /// </summary>
        private AeccTinVolumeSurface highPointVolumeSurface;
        /// <summary>
        /// Group for the current surface, set by AddHighLowPointGroups; CreateHighLowPoints appends
        /// new point numbers to its include list.
        /// </summary>
        private AeccPointGroup lowPointGroup;
        private AeccPointGroup highPointGroup;
        /// <summary>
        /// Assigned twice in DrawHighLowPoints, so it ends up referring to the "tempHighSurface"
        /// layer; the layers are later removed by name, not through this field.
        /// </summary>
        private AutoCAD.DatabaseServices.LayerTableRecord temporaryLayer;
        /// <summary>
        /// Set by CreateWatershedStyle; CreateHighLowPoints and EraseWatershedStyle use only its
        /// Name.
        /// </summary>
        private AeccSurfaceStyle watershedStyle;
        /// <summary>
        /// Set when the user skips the boundary prompt. When it is true, a bounding-box rectangle
        /// is used as the boundary and points are not filtered against an inset outline.
        /// </summary>
        private bool noneBoundary = false;

        // These are Civil 3D Point and Label parameters
        private string highPointStyle = string.Empty;
        /// <summary>
        /// These stay empty until the constructor loads the saved settings, and the Settings dialog
        /// can replace them for this instance.
        /// </summary>
        private string lowPointStyle = string.Empty;
        private string highPointLabelStyle = string.Empty;
        private string lowPointLabelStyle = string.Empty;

        /// <summary>
        /// SurfaceHighLowPoints constructor.
        /// </summary>
        public SurfaceHighLowPoints()
        {
            // Loads the saved default style names, so a run that skips the Settings dialog still
            // styles its groups.
            var settings = Source.Utilities.HighLowPointSettings.Default;

            highPointStyle = settings.HighPointStyle;
            highPointLabelStyle = settings.HighPointLabelStyle;
            lowPointStyle = settings.LowPointStyle;
            lowPointLabelStyle = settings.LowPointLabelStyle;
        }

        /// <summary>
        /// Command entry point. Each prompt runs and returns before anything is created, so
        /// cancelling a prompt leaves the drawing unchanged.
        /// </summary>
        public void DrawHighLowPoints()
        {
            var doc = AcadApp.DocumentManager.MdiActiveDocument;
            var db = AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            var ed = doc.Editor;
            var tM = db.TransactionManager;

            // Returns the ObjectIds of the picked TIN surfaces, and an empty selection ends the
            // command at once.
            var surfaceIds = Utilities.SelectionUtilities.SelectTinSurface("\n" + LocalizedStrings.SurfaceSelection,
                                                                LocalizedStrings.SurfaceHighLowPointsSelectTinSurfaceRejectMsg);
            if (surfaceIds.Count == 0) return;
            // Highlights the chosen surfaces as the implied selection; a failure here is ignored
            // because it only affects display.
            try { ed.SetImpliedSelection(surfaceIds.ToArray()); }
            catch { }
            // This read-only transaction only prints each surface name, and it is disposed without
            // being committed.
            using (AutoCAD.DatabaseServices.Transaction tr = tM.StartTransaction())
            {
                foreach (AutoCAD.DatabaseServices.ObjectId surfaceId in surfaceIds)
                {
                    TinSurface surface = (TinSurface)tr.GetObject(surfaceId, AutoCAD.DatabaseServices.OpenMode.ForRead);
                    ed.WriteMessage(string.Format("\n{0}:{1}\n", LocalizedStrings.SURFACE, surface.Name));
                }
                ed.WriteMessage("\n");
            }

            // Lock the document before executing the contents of the command
            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (AutoCAD.DatabaseServices.Transaction tr = tM.StartTransaction())
                {
                    try
                    {
                        // Stays null when the user skips the boundary prompt; in that case a
                        // rectangle is built for each surface inside the loop.
                        AutoCAD.DatabaseServices.Polyline boundary = null;

                        var boundaryPrOp = new AutoCAD.EditorInput.PromptEntityOptions("\n" + LocalizedStrings.SurfaceHighLowPointsSelectBoundary);
                        // AllowNone together with the default "None" keyword lets Enter skip the
                        // boundary; both outcomes are handled below.
                        boundaryPrOp.AllowNone = true;
                        boundaryPrOp.Keywords.Add("None");
                        boundaryPrOp.Keywords.Default = "None";
                        boundaryPrOp.SetRejectMessage("\n" + LocalizedStrings.SurfaceHighLowPointsSelectPolylineRejectMsg);
                        boundaryPrOp.AddAllowedClass(typeof(AutoCAD.DatabaseServices.Polyline), false);

                        AutoCAD.EditorInput.PromptEntityResult boundaryPrRes = ed.GetEntity(boundaryPrOp);

                        // Returning here still runs the finally block's commit, but the layer and
                        // style cleanup after the transaction is skipped; none of those objects
                        // exist yet.
                        if (boundaryPrRes.Status == AutoCAD.EditorInput.PromptStatus.Cancel) return;
                        else if (boundaryPrRes.Status == AutoCAD.EditorInput.PromptStatus.OK)
                        {
                            boundary = (AutoCAD.DatabaseServices.Polyline)tr.GetObject(boundaryPrRes.ObjectId, AutoCAD.DatabaseServices.OpenMode.ForRead);
                        }
                        else if (boundaryPrRes.Status == AutoCAD.EditorInput.PromptStatus.None || boundaryPrRes.Status == AutoCAD.EditorInput.PromptStatus.Keyword)
                        {
                            noneBoundary = true;
                            boundary = null;
                        }

                        AutoCAD.EditorInput.PromptKeywordOptions kwOptions = new AutoCAD.EditorInput.PromptKeywordOptions(
                            "\n" + LocalizedStrings.CreatePointsOrSettings);
                        kwOptions.Keywords.Add(LocalizedStrings.Keyword_Settings);
                        kwOptions.AllowNone = true;
                        AutoCAD.EditorInput.PromptResult pKeywordResults = ed.GetKeywords(kwOptions);

                        // Enter or a typed keyword continues. Only the Settings keyword opens the
                        // dialog, and any other status, such as Cancel, ends the command.
                        if (pKeywordResults.Status == AutoCAD.EditorInput.PromptStatus.None || pKeywordResults.Status == AutoCAD.EditorInput.PromptStatus.OK)
                        {
                            if (pKeywordResults.StringResult == LocalizedStrings.Keyword_Settings)
                            {
                                var settings = new Source.Utilities.SurfaceHighLowPointsStyles();

                                // Cancelling the dialog ends the command. Accepting it replaces
                                // the four style names for the rest of this run only.
                                if (settings.ShowDialog() == DialogResult.OK)
                                {
                                    highPointStyle = settings.GetHighPointStyle();
                                    lowPointStyle = settings.GetLowPointStyle();

                                    highPointLabelStyle = settings.GetHighPointLabelStyle();
                                    lowPointLabelStyle = settings.GetLowPointLabelStyle();
                                }
                                else
                                    return;
                            }
                        }
                        else
                            return; // No point creation exit.

                        // The volume surfaces in CreateHighLowPoints are placed on these two
                        // layers, so both must exist before the loop.
                        temporaryLayer = Utilities.GeneralFunctions.CreateLayer("tempLowSurface");
                        temporaryLayer = Utilities.GeneralFunctions.CreateLayer("tempHighSurface");

                        // The style must exist before CreateHighLowPoints runs, because the flat
                        // and volume surfaces are created with its name.
                        CreateWatershedStyle();

                        foreach (AutoCAD.DatabaseServices.ObjectId surfaceId in surfaceIds)
                        {
                            // Opened for write so that its COM AeccSurface can be passed to the
                            // group and point routines.
                            TinSurface tinSurface = tr.GetObject(surfaceId, AutoCAD.DatabaseServices.OpenMode.ForWrite) as TinSurface;
                            AeccSurface surface = tinSurface.AcadObject as AeccSurface;

                            // Must come before CreateHighLowPoints, which adds point numbers to
                            // the lowPointGroup and highPointGroup fields that this call sets.
                            AddHighLowPointGroups(surface);

                            AutoCAD.DatabaseServices.Polyline outerBoundary = boundary;

                            // Without a boundary, the surface's bounding box becomes the outline.
                            // For example, min (10,20) and max (110,70) give the rectangle
                            // (10,20), (110,20), (110,70), (10,70).
                            if(noneBoundary)
                            {
                                object minCoords, maxCoords;
                                surface.GetBoundingBox(out minCoords, out maxCoords);
                                double[] mins = (double[])minCoords;
                                double[] maxs = (double[])maxCoords;

                                // The argument sets the initial vertex capacity. The four corners
                                // are added in counterclockwise order, which makes a closed
                                // rectangle only when the polyline is marked closed.
                                var polygonBoundary = new AutoCAD.DatabaseServices.Polyline(4);
                                polygonBoundary.AddVertexAt(0, new Point2d(mins[0], mins[1]), 0, 0, 0);
                                polygonBoundary.AddVertexAt(1, new Point2d(maxs[0], mins[1]), 0, 0, 0);
                                polygonBoundary.AddVertexAt(2, new Point2d(maxs[0], maxs[1]), 0, 0, 0);
                                polygonBoundary.AddVertexAt(3, new Point2d(mins[0], maxs[1]), 0, 0, 0);

                                //-------------------------------------------------------
                                // Add the created polyline to model space
                                //-------------------------------------------------------
                                AutoCAD.DatabaseServices.BlockTable bT = (AutoCAD.DatabaseServices.BlockTable)tr.GetObject(db.BlockTableId, AutoCAD.DatabaseServices.OpenMode.ForRead);
                                // The rectangle is appended to model space so that it becomes a
                                // database entity that CreateHighLowPoints can convert and offset.
                                AutoCAD.DatabaseServices.BlockTableRecord modelSpace = (AutoCAD.DatabaseServices.BlockTableRecord)tr.GetObject(bT[AutoCAD.DatabaseServices.BlockTableRecord.ModelSpace],
                                                    AutoCAD.DatabaseServices.OpenMode.ForWrite);
                                modelSpace.AppendEntity(polygonBoundary);
                                tr.AddNewlyCreatedDBObject(polygonBoundary, true);

                                // Reopened for write, which is needed to erase it after both point
                                // passes.
                                outerBoundary = (AutoCAD.DatabaseServices.Polyline)tr.GetObject(polygonBoundary.ObjectId, AutoCAD.DatabaseServices.OpenMode.ForWrite);
                            }

                            // Low runs first and High second. Each call builds and erases its own
                            // flat surface, so the calls share only the boundary polyline and the
                            // fields.
                            CreateHighLowPoints(surface, outerBoundary, "Low");
                            CreateHighLowPoints(surface, outerBoundary, "High");

                            // Removes the bounding rectangle that was added to model space for
                            // this surface only; a picked boundary is left in place.
                            if (noneBoundary) outerBoundary.Erase();
                        }
                    }
                    catch { }
                    finally
                    {
                        // Because of the empty catch, an exception ends the loop silently and the
                        // work done up to that point is still committed here.
                        tr.Commit();
                        tr.Dispose();
                        tM.Dispose();
                    }
                }

                // Layers and style are shared by all surfaces, so they are removed once, after the
                // loop, also when a surface failed.
                EraseWatershedLayer();
                // Finds the temporary style by the name held in watershedStyle, so it has to run
                // while that field still refers to the style created at the start.
                EraseWatershedStyle();
            }
        }

        /// <summary>
        /// Erases the two temporary layer records by name, when they exist, in a separate
        /// transaction that is committed only if nothing throws.
        /// </summary>
        private void EraseWatershedLayer()
        {
            var ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            AutoCAD.DatabaseServices.Database db = AcadApp.DocumentManager.MdiActiveDocument.Database;
            AutoCAD.DatabaseServices.TransactionManager tM = db.TransactionManager;

            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (AutoCAD.DatabaseServices.Transaction tr = tM.StartTransaction())
                {
                    try
                    {
                        // The layer table is opened through the transaction manager, which goes
                        // through the top transaction, here the one just started.
                        AutoCAD.DatabaseServices.LayerTable layerTable = (AutoCAD.DatabaseServices.LayerTable)tM.GetObject(db.LayerTableId, AutoCAD.DatabaseServices.OpenMode.ForWrite);
                        if (layerTable.Has("tempLowSurface"))
                        {
                            ((AutoCAD.DatabaseServices.LayerTableRecord)tr.GetObject(layerTable["tempLowSurface"], AutoCAD.DatabaseServices.OpenMode.ForWrite, true)).Erase();
                        }
                        if (layerTable.Has("tempHighSurface"))
                        {
                            ((AutoCAD.DatabaseServices.LayerTableRecord)tr.GetObject(layerTable["tempHighSurface"], AutoCAD.DatabaseServices.OpenMode.ForWrite, true)).Erase();
                        }
                        tr.Commit();
                    }
                    catch { }
                    tr.Dispose();
                }
            }
        }

        /// <summary>
        /// Creates the display style used by the temporary surfaces: triangles, contours, points,
        /// grid, direction, elevation, slope and arrows are hidden, and only the exterior boundary
        /// and watersheds are shown. Errors are swallowed.
        /// </summary>
        private void CreateWatershedStyle()
        {
            IAeccDocument aeccDocument = Utilities.C3DCOM.AeccDoc;

            try
            {
                Random rand = new Random();
                // The random suffix is in the range 0–999 (for example "tempWatershed417"). Later
                // lookups of the style use this generated name, never a fixed one.
                watershedStyle = aeccDocument.SurfaceStyles.Add("tempWatershed" + rand.Next(1000).ToString());

                // Plan Display
                watershedStyle.TriangleStyle.DisplayStylePlan.Visible = false;
                // The plan and model settings below are set the same way, so the surfaces look the
                // same in both views.
                watershedStyle.BoundaryStyle.DisplayExteriorBoundaries = true;
                watershedStyle.BoundaryStyle.DisplayStylePlan.Visible = true;
                watershedStyle.ContourStyle.MajorContourDisplayStylePlan.Visible = false;
                watershedStyle.PointStyle.DisplayStylePlan.Visible = false;
                watershedStyle.BoundaryStyle.DisplayInteriorBoundaries = false;
                watershedStyle.ContourStyle.MinorContourDisplayStylePlan.Visible = false;
                watershedStyle.ContourStyle.UserContourDisplayStylePlan.Visible = false;
                watershedStyle.GridStyle.DisplayStylePlan.Visible = false;
                watershedStyle.DirectionStyle.DisplayStylePlan.Visible = false;
                watershedStyle.ElevationStyle.DisplayStylePlan.Visible = false;
                watershedStyle.SlopeStyle.DisplayStylePlan.Visible = false;
                watershedStyle.SlopeArrowStyle.DisplayStylePlan.Visible = false;
                watershedStyle.WatershedStyle.DisplayStylePlan.Visible = true;

                // Model Display
                watershedStyle.TriangleStyle.DisplayStyleModel.Visible = false;
                watershedStyle.BoundaryStyle.DisplayExteriorBoundaries = true;
                watershedStyle.BoundaryStyle.DisplayStyleModel.Visible = true;
                watershedStyle.ContourStyle.MajorContourDisplayStyleModel.Visible = false;
                watershedStyle.PointStyle.DisplayStyleModel.Visible = false;
                watershedStyle.BoundaryStyle.DisplayInteriorBoundaries = false;
                watershedStyle.ContourStyle.MinorContourDisplayStyleModel.Visible = false;
                watershedStyle.ContourStyle.UserContourDisplayStyleModel.Visible = false;
                watershedStyle.GridStyle.DisplayStyleModel.Visible = false;
                watershedStyle.DirectionStyle.DisplayStyleModel.Visible = false;
                watershedStyle.ElevationStyle.DisplayStyleModel.Visible = false;
                watershedStyle.SlopeStyle.DisplayStyleModel.Visible = false;
                watershedStyle.SlopeArrowStyle.DisplayStyleModel.Visible = false;
                watershedStyle.WatershedStyle.DisplayStyleModel.Visible = true;

                // Watershed Settings
                watershedStyle.WatershedStyle.BoundaryPointStyle.DrawDrainTargetPoint = true;
                // Drain target points are turned on for boundary-point, depression and multi-drain
                // watersheds.
                watershedStyle.WatershedStyle.BoundaryPointStyle.DrainTargetPointDisplayType = 0;
                watershedStyle.WatershedStyle.DepressionStyle.DrawDrainTargetPoint = true;
                watershedStyle.WatershedStyle.DepressionStyle.DrainTargetPointDisplayType = 0;
                watershedStyle.WatershedStyle.MultiDrainStyle.DrawDrainTargetPoint = true;
                watershedStyle.WatershedStyle.MultiDrainStyle.DrainTargetPointDisplayType = 0;
            }
            catch { }
        }

        /// <summary>
        /// Erases every surface style whose name matches the generated watershed style name. The
        /// COM calls are wrapped in a transaction that is committed in finally.
        /// </summary>
        private void EraseWatershedStyle()
        {
            IAeccDocument aeccDocument = Utilities.C3DCOM.AeccDoc;
            AutoCAD.DatabaseServices.TransactionManager tM = AcadApp.DocumentManager.MdiActiveDocument.Database.TransactionManager;

            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (AutoCAD.DatabaseServices.Transaction tr = tM.StartTransaction())
                {
                    try
                    {
                        foreach (AeccSurfaceStyle surfaceStyle in aeccDocument.SurfaceStyles)
                        {
                            if (surfaceStyle.Name == this.watershedStyle.Name)
                            {
                                surfaceStyle.Erase();
                            }
                        }
                    }
                    catch 
                    {
                    }
                    finally
                    {
                        tr.Commit();
                        tr.Dispose();
                        tM.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// pointType must be "Low" or "High". The volume surface, the sign of Z and the target
        /// point group all depend on this string.
        /// </summary>
        private void CreateHighLowPoints(AeccSurface surf, AutoCAD.DatabaseServices.Polyline boundaryPolyline, string pointType)
        {
            // A surface with no points is skipped, so no temporary surface is created for it.
            if (surf.Points.Length == 0) return; // Not a lot to do with no points.

            AutoCAD.DatabaseServices.Database db = AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            var ed = AcadApp.DocumentManager.MdiActiveDocument.Editor;
            IAeccDocument aeccDocument = Utilities.C3DCOM.AeccDoc;
            CivilDocument civilDocument = CivilApplication.ActiveDocument;
            AutoCAD.DatabaseServices.DBObjectCollection dbObjectCollection = null;

            AeccTinCreationData tinCreationData = new AeccTinCreationData();
            // Civil 3D COM breakline and boundary calls take an array of entities, so the single
            // 3D polyline is wrapped in a one-element array.
            AutoCAD.Interop.Common.AcadEntity[] entities = new AutoCAD.Interop.Common.AcadEntity[1];
            acad3DBoundary = Utilities.GeneralFunctions.PolylineToAcad3dPolyline(boundaryPolyline);
            entities[0] = (AutoCAD.Interop.Common.AcadEntity)acad3DBoundary;

            // The flat surface gets the same name and layer on both the Low and the High call; the
            // previous one is erased before the next call creates it again.
            AeccTinCreationData data = new AeccTinCreationData();
            data.Name = "tempHighSurface";
            data.Layer = "tempHighSurface";
            data.BaseLayer = "tempHighSurface";
            data.Description = "";
            data.Style = this.watershedStyle.Name;

            flatSurface = aeccDocument.Surfaces.AddTinSurface(data);
            // The boundary is added both as a breakline and as a non-destructive outer boundary,
            // so the flat surface is triangulated from the boundary vertices and clipped to them.
            flatSurface.Breaklines.AddStandardBreakline(entities, "Outer", 1);
            flatSurface.Boundaries.Add(entities[0], "outer", AeccBoundaryType.aeccBoundaryOuter, true, 1);
            flatSurface.Update();

            // A volume surface holds comparison minus base. For Low, that is the selected surface
            // minus the flat one, so its depressions are the surface's low spots.
            if (pointType == "Low")
            {
                AeccTinVolumeCreationData volumeData = new AeccTinVolumeCreationData();
                volumeData.Name = "tempLowPointVolumeSurface";
                volumeData.BaseLayer = "tempLowSurface";
                volumeData.Layer = "tempLowSurface";
                volumeData.Style = this.watershedStyle.Name;
                volumeData.Description = "TemporarySurface";
                volumeData.BaseSurface = (AeccSurface)flatSurface;
                volumeData.ComparisonSurface = surf;

                lowPointVolumeSurface = aeccDocument.Surfaces.AddTinVolumeSurface(volumeData);
                lowPointVolumeSurface.SurfaceAnalysis.WatershedAnalysis.CalculateWatersheds();
            }
            else if (pointType == "High")
            {
                // Here the roles are swapped: flat minus selected, so the peaks of the surface
                // become depressions. That is why Z is negated again further below.
                AeccTinVolumeCreationData volumeData = new AeccTinVolumeCreationData();
                volumeData.Name = "tempHighPointVolumeSurface";
                volumeData.BaseLayer = "tempHighSurface";
                volumeData.Layer = "tempHighSurface";
                volumeData.Style = this.watershedStyle.Name;
                volumeData.Description = "TemporarySurface";
                volumeData.BaseSurface = surf;
                volumeData.ComparisonSurface = (AeccSurface)flatSurface;

                highPointVolumeSurface = aeccDocument.Surfaces.AddTinVolumeSurface(volumeData);
                highPointVolumeSurface.SurfaceAnalysis.WatershedAnalysis.CalculateWatersheds();
            }

            AutoCAD.DatabaseServices.TransactionManager tM = db.TransactionManager;

            using (AcadApp.DocumentManager.MdiActiveDocument.LockDocument())
            {
                using (AutoCAD.DatabaseServices.Transaction tr = tM.StartTransaction())
                {
                    try
                    {
                        AutoCAD.DatabaseServices.Polyline polyline = null;

                        // Builds an outline 0.5 units inside the boundary. Points that are not
                        // within it are dropped, which rejects drain targets on the boundary edge.
                        AutoCAD.DatabaseServices.DBObjectCollection polyColl = boundaryPolyline.GetOffsetCurves(-0.5);

                        if (polyColl.Count > 0)
                        {
                            polyline = (AutoCAD.DatabaseServices.Polyline)polyColl[0];

                            // The sign of the offset direction depends on how the polyline's
                            // vertices run. For example, a 100×50 rectangle (area 5000) shrinks to
                            // 99×49 (4851) in one direction and grows to 101×51 (5151) in the
                            // other, so +0.5 is tried when -0.5 grew.
                            if (polyline.Area > boundaryPolyline.Area) // Grew instead of shrank
                            {
                                polyColl.Clear();
                                polyColl = boundaryPolyline.GetOffsetCurves(0.5);
                                if (polyColl.Count > 0)
                                {
                                    polyline = (AutoCAD.DatabaseServices.Polyline)polyColl[0];
                                }
                            }
                            // The inset outline is used only for the XY containment test below.
                            polyline.Elevation = 0; // Just in case
                        }

                        // Without an inset outline, no points are created for this pass, and both
                        // volume surfaces are erased instead.
                        if (polyline == null)
                        {
                            MessageBox.Show("Unable to determine bounding offset.", LocalizedStrings.MsgForm_Title);
                            try
                            {
                                lowPointVolumeSurface.Erase();
                                highPointVolumeSurface.Erase();
                            }
                            catch { }
                        }
                        else
                        {
                            // Only DBPoint items in the returned collection become COGO points;
                            // other object types are skipped.
                            if (pointType == "Low") dbObjectCollection = ExplodeSurface(lowPointVolumeSurface.Name);
                            else if (pointType == "High") dbObjectCollection = ExplodeSurface(highPointVolumeSurface.Name);

                            foreach (AutoCAD.DatabaseServices.DBObject dbObj in dbObjectCollection)
                            {
                                if (dbObj is AutoCAD.DatabaseServices.DBPoint)
                                {
                                    double[] pointCoords = new double[3];
                                    AutoCAD.DatabaseServices.DBPoint point = (AutoCAD.DatabaseServices.DBPoint)dbObj;

                                    bool pointIsValid = true;

                                    // With a bounding-box boundary, every point is kept, because
                                    // the inset filter applies only to a boundary the user picked.
                                    if(!noneBoundary)
                                    {
                                        if (!Utilities.GeneralFunctions.PointResidesWithinObject(point.Position.X, point.Position.Y, polyline))
                                        {
                                            pointIsValid = false;
                                        }
                                    }

                                    if (pointIsValid)
                                    {
                                        pointCoords[0] = point.Position.X;
                                        pointCoords[1] = point.Position.Y;
                                        if (pointType == "Low")
                                        {
                                            pointCoords[2] = point.Position.Z;
                                        }
                                        else if (pointType == "High")// Inverting the elevations of the high points
                                        {
                                            // Undoes the inversion from the flat-minus-surface
                                            // volume, so a point found at -12.5 is stored at 12.5.
                                            pointCoords[2] = -point.Position.Z;
                                        }

                                        // Creates a COGO point at these coordinates, and its
                                        // Number is then added to the group's query.
                                        AeccPoint civPoint = aeccDocument.Points.Add(pointCoords);

                                        if (pointType == "Low")
                                        {
                                            // IncludeNumbers is a comma-separated list. An empty
                                            // list gets "12", and later points extend it to "12,
                                            // 13". A group that is reused keeps its earlier
                                            // numbers.
                                            if (lowPointGroup.QueryBuilder.IncludeNumbers.Length == 0)
                                            {
                                                lowPointGroup.QueryBuilder.IncludeNumbers = civPoint.Number.ToString();
                                            }
                                            else
                                            {
                                                lowPointGroup.QueryBuilder.IncludeNumbers = lowPointGroup.QueryBuilder.IncludeNumbers + ", " + civPoint.Number.ToString();
                                            }
                                        }
                                        else if (pointType == "High")
                                        {
                                            if (highPointGroup.QueryBuilder.IncludeNumbers.Length == 0)
                                            {
                                                highPointGroup.QueryBuilder.IncludeNumbers = civPoint.Number.ToString();
                                            }
                                            else
                                            {
                                                highPointGroup.QueryBuilder.IncludeNumbers = highPointGroup.QueryBuilder.IncludeNumbers + ", " + civPoint.Number.ToString();
                                            }
                                        }
                                    }
                                }
                                // Every object from the explode is erased after it is examined,
                                // whether or not it became a COGO point.
                                dbObj.Erase();
                            }
                        }

                        // The 3D boundary is removed here. An exception earlier in the try skips
                        // this line, but the finally block still commits.
                        acad3DBoundary.Erase();
                    }
                    catch { }
                    finally
                    {
                        tr.Commit();
                        tr.Dispose();
                    }
                }
            }
            // Erased outside the transaction and after it, so the next pass or surface can create
            // a new "tempHighSurface".
            flatSurface.Erase();
        }

        /// <summary>
        /// Add both groups and sets the correct style and label styles
        /// </summary>
        private void AddHighLowPointGroups(AeccSurface surf)
        {
            // Without a surface there is no name to build the groups from, so the group fields
            // keep their previous values.
            if (surf == null) return;
            IAeccDocument aeccDocument = Utilities.C3DCOM.AeccDoc;

            // Group names are based on the surface name, for example "Low Points-EG" and "High
            // Points-EG" for a surface named EG.
            string lowGroupName = string.Format("Low Points-{0}", surf.Name);
            string highGroupName = string.Format("High Points-{0}", surf.Name);

            bool lowPointGroupDoesNotExist = true;
            bool highPointGroupDoesNotExist = true;

            // An existing group with the exact name is reused, so running the command again on the
            // same surface adds to the same groups.
            foreach (AeccPointGroup pointGroup in aeccDocument.PointGroups)
            {
                if (pointGroup.Name == lowGroupName)
                {
                    lowPointGroup = pointGroup;
                    lowPointGroupDoesNotExist = false;
                }
                if (pointGroup.Name == highGroupName)
                {
                    highPointGroup = pointGroup;
                    highPointGroupDoesNotExist = false;
                }
            }

            if (lowPointGroupDoesNotExist) lowPointGroup = aeccDocument.PointGroups.Add(lowGroupName);
            try
            {
                // Styles are looked up by name. An empty or unknown name, whether it throws or
                // returns null, leaves the group's current style unchanged.
                AeccPointStyle tempPointStyle = aeccDocument.PointStyles[lowPointStyle];
                if (tempPointStyle != null) lowPointGroup.PointStyle = tempPointStyle;
            }
            catch { }

            try
            {
                AeccLabelStyle tempPointLabelStyle = aeccDocument.PointLabelStyles[lowPointLabelStyle];
                if (tempPointLabelStyle != null) lowPointGroup.PointLabelStyle = tempPointLabelStyle;
            }
            catch { }

            if (highPointGroupDoesNotExist) highPointGroup = aeccDocument.PointGroups.Add(highGroupName);
            try
            {
                AeccPointStyle tempPointStyle = aeccDocument.PointStyles[highPointStyle];
                if (tempPointStyle != null) highPointGroup.PointStyle = tempPointStyle;
            }
            catch { }

            try
            {
                AeccLabelStyle tempPointLabelStyle = aeccDocument.PointLabelStyles[highPointLabelStyle];
                if (tempPointLabelStyle != null) highPointGroup.PointLabelStyle = tempPointLabelStyle;
            }
            catch { }
        }
    }
}
