using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Interop;
using Autodesk.AECC.Interop.Land;
using Autodesk.AECC.Interop.Survey;
using Autodesk.AECC.Interop.UiLand;
using Autodesk.AECC.Interop.UiSurvey;

namespace Autodesk.Civil.Custom.Utilities
{
    /// <summary>
    /// The civil automation objects of the active drawing. Nothing is cached: every getter asks
    /// the host again, so the objects follow the active document and can be read before
    /// InitCivil3D.
    /// </summary>
    public static class C3DCOM
    {
        private const string LandProgId = "AeccXUiLand.AeccApplication";
        private const string SurveyProgId = "AeccXUiSurvey.AeccSurveyApplication";

        public static AcadApplication AcadApp
        {
            get { return (AcadApplication)Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication; }
        }

        public static IAeccApplication AeccApp
        {
            get { return (IAeccApplication)AcadApp.GetInterfaceObject(LandProgId); }
        }

        public static IAeccDocument AeccDoc
        {
            get { return (IAeccDocument)AeccApp.ActiveDocument; }
        }

        public static IAeccDatabase AeccDb
        {
            get { return AeccDoc.Database; }
        }

        public static IAeccSurveyDocument AeccSurveyDoc
        {
            get { return (IAeccSurveyDocument)((IAeccSurveyApplication)AcadApp.GetInterfaceObject(SurveyProgId)).ActiveDocument; }
        }

        public static IAeccSurveyDatabase AeccSurveyDb
        {
            get { return (IAeccSurveyDatabase)AeccSurveyDoc.Database; }
        }

        /// <summary>
        /// The LandXML point properties the open survey project defines; empty when none is open.
        /// </summary>
        public static List<SurveyPointXPropertyInfo> getSvPtLandXmlPropertyInfos()
        {
            return getSvPtPropertyInfos(false);
        }

        /// <summary>
        /// The user-defined point properties the open survey project defines; empty when none is
        /// open.
        /// </summary>
        public static List<SurveyPointXPropertyInfo> getSvPtUserDefinedPropertyInfos()
        {
            return getSvPtPropertyInfos(true);
        }

        private static List<SurveyPointXPropertyInfo> getSvPtPropertyInfos(bool bUserDefined)
        {
            List<SurveyPointXPropertyInfo> infos = new List<SurveyPointXPropertyInfo>();
            AeccSurveyProject project = AeccSurveyDoc.CurrentProject;
            if (project == null)
                return infos;

            foreach (AeccSurveyXPropertyDefinition definition in project.PointXPropertyDefinitions)
            {
                if (definition.IsUserDefined == bUserDefined)
                {
                    SurveyPointXPropertyInfo info = new SurveyPointXPropertyInfo();
                    info.XmlName = definition.Name;
                    info.DisplayName = definition.DisplayName;
                    info.Type = bUserDefined ? SvXPropType.UserDefined : SvXPropType.LandXml;
                    infos.Add(info);
                }
            }
            return infos;
        }

        /// <summary>
        /// True when the civil and survey documents of the active drawing can be reached; callers
        /// return quietly otherwise.
        /// </summary>
        public static bool InitCivil3D()
        {
            try
            {
                return AeccDoc != null && AeccSurveyDoc != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
