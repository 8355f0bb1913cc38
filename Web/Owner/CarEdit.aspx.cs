	/*
	 * Adds or edits one Owner_Car record. On first load it fills the type and status lists for
	 * Owner_Car. When the query string has an id, it decrypts it into ViewState["pk_Car"] and
	 * loads the car along with its owner and parking names. btnSave_Click validates the name and
	 * plate, then updates or inserts depending on whether ViewState["pk_Car"] is set, and returns
	 * to Car.aspx.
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
	using MojoCube.Api.UI;

	using MojoCube.Api.Text;

	using MojoCube.Office;
	using MojoCube.Office.Sys;
	using MojoCube.Office.Owner;

	using Wuqi.Webdiyer;

	using String = MojoCube.Office.String;

	#endregion

	/// <summary>
	/// 车辆编辑
	/// </summary>
	public partial class Owner_CarEdit : MyPage {

		protected void Page_Load(object sender, EventArgs e)
		{
			if ( !IsPostBack ) {



				// 返回链接
				hlBack.NavigateUrl = "Car.aspx?" + "active=" + Request.QueryString["active"];

				// Owner/Parking.aspx lists parking rows whose links call setParking with a name
				// and key; the name and id boxes hold the chosen values.
				hlReceiver.NavigateUrl = "Receiver.aspx";
			    hlParking.NavigateUrl = "Parking.aspx";

				// 车辆类型
				Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Owner_Car'", "ID", "asc");

				// 车辆状态
				Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Owner_Car'", "ID", "asc");

				// 编辑数据
				if ( Request.QueryString["id"] != null ) {

					// 记录需要更新的数据ID
					ViewState["pk_Car"] = Security.DecryptString(Request.QueryString["id"]);

					// 绑定数据到对象
					Car Car = new Car();
					// int.Parse throws if the decrypted id is not a number.
					Car.GetData(int.Parse(ViewState["pk_Car"].ToString()));

					// 绑定数据到控件
					Sql.ddlFindByValue(ddlType, Car.TypeID.ToString());
					// If the stored id is missing from a list, the list keeps its first item
					// selected.
					Sql.ddlFindByValue(ddlStatus, Car.StatusID.ToString());
					txtName.Text = Car.Name;
					txtPlateNumber.Text = Car.PlateNumber;
					txtColor.Text = Car.Color;
					txtDescription.Text = Car.Description;


					// A stored 0 means no owner; it skips the lookup and leaves txtReceiver empty.
					txtReceiverID.Text = Car.fk_Owner.ToString();
					if ( txtReceiverID.Text.Trim() != "" && txtReceiverID.Text.Trim() != "0" ) {
					    List owner = new List();
					    owner.GetData(int.Parse(txtReceiverID.Text.Trim()));
					    txtReceiver.Text = owner.Name;
					}

					txtParkingID.Text = Car.fk_Parking.ToString();
					if ( txtParkingID.Text.Trim() != "" && txtParkingID.Text.Trim() != "0" ) {
					    // The full name is needed because List alone resolves to the Owner entity
					    // through the using directives.
					    MojoCube.Office.Parking.List parking = new MojoCube.Office.Parking.List();
					    parking.GetData(int.Parse(txtParkingID.Text.Trim()));
					    txtParking.Text = parking.Name;
					}

					// 页面标题
					Title = "车辆编辑：" + txtName.Text.Trim();
				
				} else {
					// 页面标题
					Title = "车辆编辑";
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

			// Validation returns before any database call, leaving the message in AlertDiv.
			if ( txtName.Text.Trim() =="" ) {
				AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写车辆名称");
				return;
			}
			if ( txtPlateNumber.Text.Trim() =="" ) {
				AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写车牌号码");
				return;
			}

			#endregion

			Car Car = new Car();

			// 更新数据
			if ( ViewState["pk_Car"] != null ) {
				// The stored row is loaded first, so fields the form does not edit (Number, dates,
				// creator) keep the values GetData read.
				Car.GetData(int.Parse(ViewState["pk_Car"].ToString()));

				// An empty or non-numeric id box becomes 0.
				Car.fk_Owner = String.ToInt(txtReceiverID.Text.Trim());
				Car.fk_Parking = String.ToInt(txtParkingID.Text.Trim());
				// int.Parse throws if the list is empty, that is, if Sys_TypeID has no Owner_Car
				// rows.
				Car.TypeID = int.Parse(ddlType.SelectedValue);
				Car.StatusID = int.Parse(ddlStatus.SelectedValue);
				Car.Name = txtName.Text.Trim();
				Car.PlateNumber = txtPlateNumber.Text.Trim();
				Car.Color = txtColor.Text.Trim();
				Car.Description = txtDescription.Text.Trim();

				// The session must hold UserID; otherwise this line throws.
				Car.ModifyUser = int.Parse(Session["UserID"].ToString());
				Car.ModifyDate = DateTime.Now.ToString();

			    Car.UpdateData(Car.pk_Car);

            }
			// 添加数据
			else {

				Car.fk_User = int.Parse(Session["UserID"].ToString());
				Car.fk_Department = int.Parse(Session["DepartmentID"].ToString());
				Car.fk_Owner = String.ToInt(txtReceiverID.Text.Trim());
				Car.fk_Parking = String.ToInt(txtParkingID.Text.Trim());
				Car.TypeID = int.Parse(ddlType.SelectedValue);
				Car.StatusID = int.Parse(ddlStatus.SelectedValue);
				Car.Number = "CA" + DateTime.Now.ToString("yyyyMMddHHmmss");
				Car.Name = txtName.Text.Trim();
				Car.PlateNumber = txtPlateNumber.Text.Trim();
				Car.Color = txtColor.Text.Trim();
				Car.ImagePath = "";
				Car.Description = txtDescription.Text.Trim();
				Car.StartDate = DateTime.Now.ToString();
				// A new car is valid from now until ten years from now.
				Car.EndDate = DateTime.Now.AddYears(10).ToString();

				Car.CreateUser = int.Parse(Session["UserID"].ToString());
				Car.CreateDate = DateTime.Now.ToString();
				// On insert ModifyUser is 0, while ModifyDate equals the creation time.
				Car.ModifyUser = 0;
				Car.ModifyDate = DateTime.Now.ToString();

				Car.InsertData();

			}
			
		    // The redirect runs after either branch and keeps the active parameter.
		    Response.Redirect("Car.aspx?" + "active=" + Request.QueryString["active"]);
		}


		/// <summary>
		/// 取消编辑
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void btnCancel_Click(object sender, EventArgs e)
		{
			Response.Redirect("Car.aspx?" + "active=" + Request.QueryString["active"]);
		}


	}
