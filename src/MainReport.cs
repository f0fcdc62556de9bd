/*
 * Typed Crystal Reports document bound to the report embedded in the assembly as
 * "ReadingProficiencyReport.MainReport.rpt". The name properties return fixed strings and ignore
 * assignments, and Section1 to Section5 each return the report definition's section at indices 0
 * to 4.
 */
namespace ReadingProficiencyReport {
    
    
    /// <summary>
    /// Summary description for MainReport.
    /// </summary>
    public class MainReport : global::CrystalDecisions.CrystalReports.Engine.ReportClass {
        
        public MainReport() {
        }
        
        /// <summary>
        /// Short resource name; the setter discards any value, so this name is what the report
        /// reports regardless of assignment.
        /// </summary>
        public override string ResourceName {
            get {
                return "MainReport.rpt";
            }
            set {
                // A new value cannot be set.
            }
        }
        
        /// <summary>
        /// Returns true regardless of assignment, since the setter does nothing.
        /// </summary>
        public override bool NewGenerator
        {
            get {
                return true;
            }
            set {
                // A new value cannot be set.
            }
        }
        
        /// <summary>
        /// Namespace-qualified name of the embedded .rpt, used to find it among the assembly's
        /// resources; it has to follow any rename of the file or the default namespace.
        /// </summary>
        public override string FullResourceName {
            get {
                return "ReadingProficiencyReport.MainReport.rpt";
            }
            set {
                // A new value cannot be set.
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section1 {
            get {
                return this.ReportDefinition.Sections[0];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section2 {
            get {
                return this.ReportDefinition.Sections[1];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section3 {
            get {
                return this.ReportDefinition.Sections[2];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section4 {
            get {
                return this.ReportDefinition.Sections[3];
            }
        }
        
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public global::CrystalDecisions.CrystalReports.Engine.Section Section5 {
            get {
                return this.ReportDefinition.Sections[4];
            }
        }
    }
}
