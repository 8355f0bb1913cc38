	/*
	 * Lists Owner_Car records from the View_Owner_Car view in a paged, sortable grid, filtered by
	 * name, plate number and a contact value. GridBind is the one place the query is built and
	 * bound. Search, paging, sorting and row commands all end by calling it, and the sort column
	 * and direction persist in ViewState between postbacks. Each data row gets an edit link with
	 * the encrypted key, readable type and status names, and a delete confirmation.
	 */
	#region 引用名称空间

	using System;
	using System.Data;
	using System.Drawing;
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
	using MojoCube.Office.Owner;

	using Wuqi.Webdiyer;

	using String = MojoCube.Office.String;

	#endregion


	public partial class Owner_Car : MyPage {


		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack) {

				// The active value is passed on to the edit page, and it comes back through the
				// same parameter on every redirect.
				hlAdd.NavigateUrl = "CarEdit.aspx?" + "active=" + Request.QueryString["active"];

			    // Both keys must be set before the first GridBind, because GridBind and the sort
			    // handlers cast them without checks.
			    ViewState["OrderByKey"] = "pk_Car";
			    ViewState["OrderByType"] = true;
			    // 绑定数据
			    GridBind();
			    // 标题
			    Title = "车辆管理";
			}

		}


		/// <summary>
		/// 搜索
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnSearch_Click(object sender, EventArgs e)
		{
		    GridBind();
		}


		/// <summary>
		/// 重置
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnClear_Click(object sender, EventArgs e)
		{
			// The redirect is a fresh GET, so the filters go empty and the sort returns to the
			// default.
			Response.Redirect("Car.aspx?active=" + Request.QueryString["active"]);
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
			pager.TableName = "View_Owner_Car";

			// 设置取出的字段
			pager.strGetFields = "*";

			// 先设置条件的初始值
			string strwhere = "1=1";

		    // Filters are ANDed onto the initial 1=1. Name "ab" and plate "12" give: 1=1 and Name
		    // like '%ab%' and PlateNumber like '%12%'. Each value goes through CheckSql.Filter
		    // first.
		    if (this.txtName.Text.Trim() != "") {
                strwhere += " and Name like '%" + CheckSql.Filter(this.txtName.Text.Trim()) + "%'";
            }
            if (this.txtPlateNumber.Text.Trim() != "") {
                strwhere += " and PlateNumber like '%" + CheckSql.Filter(this.txtPlateNumber.Text.Trim()) + "%'";
            }
            // The contact filter comes from the URL, not from a text box, so it applies to every
            // bind of this page, including sorts and page changes.
            if (Request.QueryString["contact"] != "") {
                strwhere += " and Contact like '%" + CheckSql.Filter(Request.QueryString["contact"]) + "%'";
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

			GridView1.AlternatingRowStyle.BackColor=System.Drawing.Color.FromArgb(0xf9f9f9);

			// NoneDiv shows only when the current page has no rows.
			if ( GridView1.Rows.Count == 0 ) {
			    NoneDiv.Visible = true;
			} else {
			    NoneDiv.Visible = false;
			}

		}



		protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
		{
			string key = e.SortExpression;

			// Clicking the current sort column flips OrderByType. Clicking another column changes
			// only the key and keeps the current direction.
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
		    if (e.Row.RowType == DataControlRowType.DataRow) {

		        e.Row.Attributes.Add("onclick","selectRow('"+e.Row.ClientID+"')");

		        // lblID holds the plain key. It is encrypted before going into the edit URL, and
		        // CarEdit decrypts it.
		        string ID = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);

		        HyperLink gvEdit = (HyperLink)e.Row.FindControl("gvEdit");
		        gvEdit.NavigateUrl = "CarEdit.aspx?id=" + ID + "&active=" + Request.QueryString["active"];

                Label lblCreateDate = (Label)e.Row.FindControl("lblCreateDate");
		        // DateTime.Parse uses the server culture and throws on an empty or unparsable
		        // CreateDate.
		        lblCreateDate.Text = DateTime.Parse(lblCreateDate.Text).ToString("yyyy-MM-dd HH:mm");

                Label lblType = (Label)e.Row.FindControl("lblType");
		        // lblType and lblStatus are bound to the numeric ids and replaced with the CHS
		        // names, at two extra queries per row.
		        lblType.Text = TypeID.GetTypeName("Owner_Car", lblType.Text, "CHS");

                Label lblStatus = (Label)e.Row.FindControl("lblStatus");
		        lblStatus.Text = StatusID.GetStatusName("Owner_Car", lblStatus.Text, "CHS");

			    String.ShowDel(e);

			}
		}




		/// <summary>
		/// RowCreated fires for header and data rows on every request, so the sort display follows
		/// the current ViewState values.
		/// </summary>
		protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
		{
			// 设置排序
			AdminGridView.SetSortingRowCreated(e,(string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"],GridView1);

			// 设置要删除的字段 如 gvDel
			// 统一设置行样式
			AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
		}



	    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
	    {

            Car car = new Car();

            int rowIndex = 0;

	        // Only _delete changes data. Its CommandArgument is the row index on the current page,
	        // used to read the plain key from that row's lblID.
	        if (e.CommandName == "_delete") {
	            rowIndex = Convert.ToInt32(e.CommandArgument);
	            car.DeleteData(int.Parse(((Label)GridView1.Rows[rowIndex].FindControl("lblID")).Text));
	        }

	        // Every command rebinds, so the grid and pager reflect the state after any delete.
	        GridBind();

	    }


	}
