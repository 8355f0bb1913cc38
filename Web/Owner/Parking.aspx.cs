	/*
	 * A picker page that lists Parking_List rows in a paged, sortable grid, searched by one
	 * keyword across Name, Owner and Contact. CarEdit's hlParking link opens this page. Each row's
	 * link, and the remove link, call the client function setParking with a name and a key. The
	 * sort state persists in ViewState, and every search, page change and sort rebinds through
	 * GridBind.
	 */
	#region 引用名称空间

	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using System.Web.SessionState;

	using MojoCube;
	using MojoCube.Api;
	using MojoCube.Office.User;
	using MojoCube.Api.UI;

	using MojoCube.Api.Text;

	using MojoCube.Office;
	using MojoCube.Office.Sys;

	using Wuqi.Webdiyer;

	using String = MojoCube.Office.String;

	#endregion


	public partial class Owner_Parking : MyPage {


		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack) {

			    // The remove link calls setParking with two empty strings instead of a row's
			    // values.
			    hlRemove.NavigateUrl = "javascript:setParking('','');";
			    ViewState["OrderByKey"] = "pk_Parking";
			    ViewState["OrderByType"] = true;
			    // 绑定数据
			    GridBind();
			    // 标题
			    Title = "接收车位";
			}

		}


		/// <summary>
		/// 搜索
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void lnbSearch_Click(object sender, EventArgs e)
		{
		    GridBind();
		}


		/// <summary>
		/// 分页
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ListPager_PageChanged(object sender,EventArgs e)
		{
			GridBind();
		}



		/// <summary>
		/// 绑定数据
		/// </summary>
		private void GridBind()
		{
			AdminPager pager = new AdminPager(ListPager);

			// 设置每页显示数量
			pager.PageSize = String.PageSize();

			// 设置数据连接字符串
			pager.ConnStr = Connection.ConnString();

			// 设置表名
			pager.TableName = "Parking_List";

			// 设置取出的字段
			pager.strGetFields = "*";

			// 先设置条件的初始值
			string strwhere = "1=1";

            if (this.txtKeyword.Text.Trim() != "") {
                string keyword = CheckSql.Filter(this.txtKeyword.Text.Trim());
                // The keyword is filtered once and matched against three columns. The OR group is
                // parenthesised so it stays under the AND: "ab" gives 1=1 and (Name like '%ab%' or
                // Owner like '%ab%' or Contact like '%ab%').
                strwhere += " and (Name like '%" + keyword + "%' or Owner like '%" + keyword + "%' or Contact like '%" + keyword + "%')";
            }

			// 设置查询条件
			pager.where = strwhere;
		
			// 设置排序
			pager.fldName = ViewState["OrderByKey"].ToString();

			// 设置排序方式
			pager.OrderType = (bool)ViewState["OrderByType"]; 

			// 绑定数据
			GridView1.DataSource = pager.GetTable();
			GridView1.DataBind();

		}


		protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
		{
			string key = e.SortExpression;

			// The same column flips the direction; a new column keeps the direction and only
			// changes the key.
			if ( ViewState["OrderByKey"].ToString() == key ) {
				if ( (bool)ViewState["OrderByType"] )
					ViewState["OrderByType"] =  false;
				else
					ViewState["OrderByType"] =  true;
			} else
				ViewState["OrderByKey"] = e.SortExpression;

			GridBind();
		}



		protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if(e.Row.RowType == DataControlRowType.DataRow) {

                HyperLink gvAdd = (HyperLink)e.Row.FindControl("gvAdd");
                // The name and key from the row's labels go through ScriptArgument before being
                // placed inside the single-quoted setParking arguments.
                gvAdd.NavigateUrl = "javascript:setParking('" 
                    + ScriptArgument(((Label)e.Row.FindControl("lblName")).Text) + "','" 
                    + ScriptArgument(((Label)e.Row.FindControl("lblID")).Text) + "');";

			}


		}


		private static string ScriptArgument(string value)
		{
			// JavaScriptStringEncode escapes the text for a JavaScript string. EscapeDataString
			// then percent-encodes it, because it sits in a javascript: URL that the browser
			// decodes before running it. A null value becomes an empty argument.
			return Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(value ?? ""));
		}


	}
