/*
 * Exposes a Crystal Reports report definition as a typed class. It names the embedded .rpt
 * resource the base ReportClass works from, and fixes its resource properties so callers cannot
 * change them. Each section of the report layout gets a named read-only property. Each of these
 * properties returns the entry at a fixed position in ReportDefinition.Sections, so the names only
 * stay correct while the section order in crFoundation.rpt stays the same.
 */
namespace ReadingProficiencyReport {
    
    
    /// <summary>
    /// Adds no fields or logic of its own: all report loading, data binding and rendering come from
    /// the inherited ReportClass, and this class only supplies resource names and section
    /// shortcuts.
    /// </summary>
    public class crFoundation : CrystalDecisions.CrystalReports.Engine.ReportClass {
        
        /// <summary>
        /// Empty on purpose. The base constructor does any setup, and nothing is read from the
        /// resource until members of the base class ask for it.
        /// </summary>
        public crFoundation() {
        }
        
        /// <summary>
        /// Short file name of the report; it must stay in step with the file actually embedded in
        /// the assembly.
        /// </summary>
        public override string ResourceName {
            get {
                return "crFoundation.rpt";
            }
            // Assignments are discarded, so the getter always returns the fixed name whatever a
            // caller or designer sets.
            set {
            }
        }
        
        /// <summary>
        /// Always reports true; the empty setter below ignores any attempt to change it.
        /// </summary>
        public override bool NewGenerator {
            get {
                return true;
            }
            set {
            }
        }
        
        /// <summary>
        /// Namespace-qualified manifest resource name, the root namespace plus the file name, e.g.
        /// ReadingProficiencyReport plus crFoundation.rpt. Renaming the namespace, folder or file
        /// without updating this string leaves it pointing at a resource that does not exist.
        /// </summary>
        public override string FullResourceName {
            get {
                return "ReadingProficiencyReport.crFoundation.rpt";
            }
            set {
            }
        }
        
        /// <summary>
        /// Hidden from property grids and never written out by designer serialization, because the
        /// value is derived from the loaded report rather than stored state. Every get reads
        /// ReportDefinition again, with nothing cached.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return ReportDefinition.Sections[0];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return ReportDefinition.Sections[1];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection1 {
            get {
                return ReportDefinition.Sections[2];
            }
        }
        
        /// <summary>
        /// Positions, not names, decide what each property returns: index 3 is the fourth section
        /// of the report.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection2 {
            get {
                return ReportDefinition.Sections[3];
            }
        }
        
        /// <summary>
        /// Numbering in the names does not follow position: GroupHeaderSection4 is Sections[4], the
        /// fifth section, and comes before GroupHeaderSection3 at Sections[5].
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection4 {
            get {
                return ReportDefinition.Sections[4];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupHeaderSection3 {
            get {
                return ReportDefinition.Sections[5];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return ReportDefinition.Sections[6];
            }
        }
        
        /// <summary>
        /// Group footers also appear out of name order, 2, 3, then 1 at indices 7, 8 and 9, so pick
        /// a footer by this property's index rather than by the number in its name.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection2 {
            get {
                return ReportDefinition.Sections[7];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection3 {
            get {
                return ReportDefinition.Sections[8];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section GroupFooterSection1 {
            get {
                return ReportDefinition.Sections[9];
            }
        }
        
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return ReportDefinition.Sections[10];
            }
        }

        /// <summary>
        /// Last fixed index, 11, meaning the layout is expected to hold twelve sections; adding or
        /// removing sections in the .rpt shifts every later index.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return ReportDefinition.Sections[11];
            }
        }
    }
}
