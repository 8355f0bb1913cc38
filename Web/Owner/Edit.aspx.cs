	/*
	 * Adds or edits one Owner_List person. First load binds the type and status lists for
	 * Owner_List. An encrypted id in the query string is decrypted into ViewState["pk_Owner"] and
	 * used to fill the form, including the parent person's name. Save refuses once the table holds
	 * ten or more rows. It then checks name, contact and the optional ID number, and updates or
	 * inserts before returning to List.aspx.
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
	using MojoCube.Api.UI;

	using MojoCube.Api.Text;

	using MojoCube.Office;
	using MojoCube.Office.Sys;
	using MojoCube.Office.Owner;

	using Wuqi.Webdiyer;

	using String = MojoCube.Office.String;

	#endregion

	/// <summary>
	/// 人员编辑
	/// </summary>
	public partial class Owner_Edit : MyPage {

		protected void Page_Load(object sender, EventArgs e)
		{
			if ( !IsPostBack ) {



				// 返回链接
				hlBack.NavigateUrl = "List.aspx?" + "active=" + Request.QueryString["active"];

				hlReceiver.NavigateUrl = "Receiver.aspx?type=0";

				// 人员类型
				Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Owner_List'", "ID", "asc");

				// 人员状态
				Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Owner_List'", "ID", "asc");

				// 编辑数据
				if ( Request.QueryString["id"] != null ) {

					// 记录需要更新的数据ID
					ViewState["pk_Owner"] = Security.DecryptString(Request.QueryString["id"]);

					// 绑定数据到对象
					List Owner = new List();
					Owner.GetData(int.Parse(ViewState["pk_Owner"].ToString()));

					// 绑定数据到控件
					Sql.ddlFindByValue(ddlType, Owner.TypeID.ToString());
					Sql.ddlFindByValue(ddlStatus, Owner.StatusID.ToString());
					// ddlSex is not bound in code, so its options come from the page markup.
					Sql.ddlFindByValue(ddlSex, Owner.Sex.ToString());
					txtName.Text = Owner.Name;
					txtContact.Text = Owner.Contact;
					txtIDNumber.Text = Owner.IDNumber;
					txtJob.Text = Owner.Job;
					txtAddress.Text = Owner.Address;
					txtDescription.Text = Owner.Description;

					// An empty Birthday leaves the box blank; any other value must parse as a date
					// under the server culture.
					if ( Owner.Birthday != "" ) {
						txtBirthday.Text = DateTime.Parse(Owner.Birthday).ToString("yyyy-MM-dd");
					}

					txtSocialMedia.Text = Owner.SocialMedia;
					// ParentID is another Owner_List key; a non-zero value loads that person's
					// name into txtReceiver.
					txtReceiverID.Text = Owner.ParentID.ToString();
					if ( txtReceiverID.Text.Trim() != "" && txtReceiverID.Text.Trim() != "0" ) {
					    List parent = new List();
					    parent.GetData(int.Parse(txtReceiverID.Text.Trim()));
					    txtReceiver.Text = parent.Name;
					}


					// 页面标题
					Title = "人员编辑：" + txtName.Text.Trim();
				
				} else {
					// 页面标题
					Title = "人员编辑";
				}
				
			} // end if !Page.IsPostBack


		}




		/// <summary>
		/// 保存数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnSave_Click(object sender, EventArgs e)
		{
            #region 检查提交的数据

            // The count covers the whole table and runs for updates too. With 10 or more rows,
            // every save, edits included, stops here with a script alert before validation.
            if (Sql.GetResultCount("Owner_List", "1=1") > 9) {
                Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://shop.example/')");
                return;
            }
			
		    if ( txtName.Text.Trim() =="" ) {
				AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写人员名称");
				return;
			}
		    if ( txtContact.Text.Trim() =="" ) {
		        AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写联系方式");
		        return;
		    }
		    // The ID number may be left empty; when given, it must pass the 18-character check.
		    if ( txtIDNumber.Text.Trim() != "" && !String.CheckChinaIDCardNumberFormat(txtIDNumber.Text.Trim()) ) {
		        AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写正确的18位身份证号");
		        return;
		    }

			#endregion


			List Owner = new List();

			// 更新数据
			if ( ViewState["pk_Owner"] != null ) {
				// The stored row is loaded first, so Number, IsLogin, Password and the creation
				// fields keep their values.
				Owner.GetData(int.Parse(ViewState["pk_Owner"].ToString()));

				Owner.TypeID = int.Parse(ddlType.SelectedValue);
				Owner.StatusID = int.Parse(ddlStatus.SelectedValue);
				Owner.ParentID = String.ToInt(txtReceiverID.Text.Trim());

				Owner.Name = txtName.Text.Trim();
				Owner.Contact = txtContact.Text.Trim();
				// The selected value of ddlSex must be an integer, or int.Parse throws.
				Owner.Sex = int.Parse(ddlSex.SelectedValue);
				Owner.Birthday = txtBirthday.Text.Trim();
				Owner.IDNumber = txtIDNumber.Text.Trim();
				Owner.SocialMedia = txtSocialMedia.Text.Trim();
				Owner.Job = txtJob.Text.Trim();
				Owner.Address = txtAddress.Text.Trim();
				Owner.Description = txtDescription.Text.Trim();

				Owner.ModifyUser = int.Parse(Session["UserID"].ToString());
				Owner.ModifyDate = DateTime.Now.ToString();

			    Owner.UpdateData(Owner.pk_Owner);

            }
			// 添加数据
			else {

				Owner.fk_User = int.Parse(Session["UserID"].ToString());
				Owner.fk_Department = int.Parse(Session["DepartmentID"].ToString());
				Owner.TypeID = int.Parse(ddlType.SelectedValue);
				Owner.StatusID = int.Parse(ddlStatus.SelectedValue);
				Owner.ParentID = String.ToInt(txtReceiverID.Text.Trim());

				// The number is OW followed by the time to the second.
				Owner.Number = "OW" + DateTime.Now.ToString("yyyyMMddHHmmss");
				Owner.Name = txtName.Text.Trim();
				Owner.Contact = txtContact.Text.Trim();
				Owner.Sex = int.Parse(ddlSex.SelectedValue);
				Owner.Birthday = txtBirthday.Text.Trim();
				Owner.IDNumber = txtIDNumber.Text.Trim();
				Owner.SocialMedia = txtSocialMedia.Text.Trim();
				Owner.Job = txtJob.Text.Trim();
				Owner.Address = txtAddress.Text.Trim();
				Owner.ImagePath = "";
				Owner.Description = txtDescription.Text.Trim();
				// New people start with IsLogin false and a fixed default password.
				Owner.IsLogin = false;
				Owner.Password = "123456";

				Owner.CreateUser = int.Parse(Session["UserID"].ToString());
				Owner.CreateDate = DateTime.Now.ToString();
				Owner.ModifyUser = 0;
				Owner.ModifyDate = DateTime.Now.ToString();

				Owner.InsertData();

			}
			
		    // Both branches end by returning to the list with the active parameter.
		    Response.Redirect("List.aspx?" + "active=" + Request.QueryString["active"]);
		}


		/// <summary>
		/// 取消编辑
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnCancel_Click(object sender, EventArgs e)
		{
			Response.Redirect("List.aspx?" + "active=" + Request.QueryString["active"]);
		}


	}
