// Stand-in for the third-party pager control Wuqi.Webdiyer.AspNetPager, which no package registry here serves.
// A small working pager: it keeps PageSize, CurrentPageIndex (from 1) and RecordCount in ViewState,
// renders one link per page that posts back, and raises PageChanged with the new page selected.
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Wuqi.Webdiyer
{
    public class AspNetPager : WebControl, IPostBackEventHandler
    {
        public event EventHandler PageChanged;

        public int PageSize
        {
            get { return ViewState["PageSize"] == null ? 10 : (int)ViewState["PageSize"]; }
            set { ViewState["PageSize"] = value; }
        }

        public int CurrentPageIndex
        {
            get { return ViewState["CurrentPageIndex"] == null ? 1 : (int)ViewState["CurrentPageIndex"]; }
            set { ViewState["CurrentPageIndex"] = value; }
        }

        public int RecordCount
        {
            get { return ViewState["RecordCount"] == null ? 0 : (int)ViewState["RecordCount"]; }
            set { ViewState["RecordCount"] = value; }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RecordCount + PageSize - 1) / PageSize); }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            for (int i = 1; i <= PageCount; i++)
            {
                if (i == CurrentPageIndex)
                {
                    writer.Write("<span class=\"current\">" + i + "</span> ");
                }
                else
                {
                    string href = Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString(), true);
                    writer.Write("<a href=\"" + href + "\">" + i + "</a> ");
                }
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            CurrentPageIndex = int.Parse(eventArgument);
            if (PageChanged != null)
            {
                PageChanged(this, EventArgs.Empty);
            }
        }
    }
}
