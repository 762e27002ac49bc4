using System.Web.UI;

namespace CAPLib.UserControls
{
    /// <summary>
    /// Page header: renders the menu that the master page sets for the signed-in user
    /// </summary>
    public class HeaderControl : Control
    {
        public string DynamicMenu { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write(DynamicMenu);
        }
    }
}
