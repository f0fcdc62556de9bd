// Stand-in for the Crystal Reports runtime, which cannot be had on these machines. It is not a
// renderer: it needs no .rpt layout, and its viewer shows the rows of the first table handed to
// SetDataSource in a read-only grid, with the report's parameter values as plain text above them,
// so a person sees what the report would print. It holds only the members the program uses.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Shared
{
    public class ExportOptions
    {
    }

    public class RequestContext
    {
    }
}

namespace CrystalDecisions.ReportSource
{
    public interface ICachedReport
    {
        bool IsCacheable { get; set; }
        bool ShareDBLogonInfo { get; set; }
        TimeSpan CacheTimeOut { get; set; }
        ReportDocument CreateReport();
        string GetCustomizedCacheKey(CrystalDecisions.Shared.RequestContext request);
    }

    public static class CachedReportConstants
    {
        public static readonly TimeSpan DEFAULT_TIMEOUT = TimeSpan.FromHours(6);
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Section
    {
    }

    public class ReportDefinition
    {
        public List<Section> Sections { get; } = new List<Section>();
    }

    public class ReportDocument : Component
    {
        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();

        /// <summary>Connections the layout would log on with; the stand-in's layout has none.</summary>
        public List<object> DataSourceConnections { get; } = new List<object>();

        public DataSet DataSource { get; private set; }

        public Dictionary<string, object> ParameterValues { get; } = new Dictionary<string, object>();

        public void SetDataSource(DataSet dataSet)
        {
            DataSource = dataSet;
        }

        public void SetParameterValue(string name, object value)
        {
            ParameterValues[name] = value;
        }
    }

    public class ReportClass : ReportDocument
    {
        public virtual string ResourceName { get; set; }

        public virtual bool NewGenerator { get; set; }

        public virtual string FullResourceName { get; set; }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    public enum ToolPanelViewType
    {
        None,
        GroupTree,
        ParameterPanel
    }

    public class CrystalReportViewer : UserControl
    {
        private readonly Label lblParameters = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly DataGridView gridRows = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false
        };
        private object reportSource;

        public CrystalReportViewer()
        {
            Controls.Add(gridRows);
            Controls.Add(lblParameters);
        }

        public int ActiveViewIndex { get; set; }

        public bool EnableDrillDown { get; set; }

        public ToolPanelViewType ToolPanelView { get; set; }

        public object ReportSource
        {
            get { return reportSource; }
            set
            {
                reportSource = value;
                RefreshReport();
            }
        }

        public void RefreshReport()
        {
            ReportDocument report = reportSource as ReportDocument;
            if (report == null)
                return;

            DataSet dataSet = report.DataSource;
            gridRows.DataSource = dataSet != null && dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
            lblParameters.Text = string.Join(Environment.NewLine, report.ParameterValues.Select(p => p.Key + ": " + p.Value));
        }

        public void Zoom(int percent)
        {
            gridRows.Font = new Font(Font.FontFamily, Font.Size * percent / 100f);
        }
    }
}
