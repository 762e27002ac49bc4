// Stand-in for the Crystal Reports web viewer (CrystalDecisions.Web), a report renderer that is not rebuilt here:
// it renders the tables of the DataSet or DataTable handed to it as ReportSource as plain HTML tables.
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CrystalDecisions.Web
{
    public class CrystalReportViewer : WebControl
    {
        public bool AutoDataBind { get; set; }
        public object ReportSource { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            DataSet ds = ReportSource as DataSet;
            DataTable single = ReportSource as DataTable;
            // Any other ReportSource, such as a ReportDocument or report file the Crystal viewer
            // lays out by its design, writes nothing here, and AutoDataBind is never read.
            if (ds == null && single == null)
                return;
            writer.Write("<div id='" + ClientID + "' class='crystalReport'>");
            System.Collections.IEnumerable tables = ds != null ? (System.Collections.IEnumerable)ds.Tables : new[] { single };
            foreach (DataTable table in tables)
            {
                writer.Write("<table class='reportTable' border='1' cellspacing='0' cellpadding='2'>");
                if (table.TableName != "" && !table.TableName.StartsWith("Table"))
                    writer.Write("<caption>" + HttpUtility.HtmlEncode(table.TableName) + "</caption>");
                writer.Write("<tr>");
                foreach (DataColumn column in table.Columns)
                    writer.Write("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
                writer.Write("</tr>");
                foreach (DataRow row in table.Rows)
                {
                    writer.Write("<tr>");
                    foreach (object value in row.ItemArray)
                        writer.Write("<td>" + HttpUtility.HtmlEncode(value.ToString()) + "</td>");
                    writer.Write("</tr>");
                }
                if (table.Rows.Count == 0)
                    writer.Write("<tr><td colspan='" + table.Columns.Count + "'>No records</td></tr>");
                writer.Write("</table>");
            }
            writer.Write("</div>");
        }
    }
}
