namespace ASPNET.StarterKit.Reports {
    using System;
    using System.Data;
    using System.Web.UI.WebControls;

    /// <summary>
    /// The Simple Report: customers from Customers.xml in a sortable, paged grid, with links that
    /// disable paging and print the page. ASP.SimpleReport_aspx builds the controls.
    /// </summary>
    public class Simple : System.Web.UI.Page {

        protected System.Web.UI.WebControls.LinkButton PagingButton;

        protected System.Web.UI.WebControls.HyperLink PrintButton;

        protected System.Web.UI.WebControls.DataGrid CustomerGrid;

        protected string _styleSheet = "styles.css";

        /// <summary>
        /// The page's SupportAutoEvents is false, so the handlers are wired here.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            this.Load += new EventHandler(this.Page_Load);
            this.CustomerGrid.SortCommand += new DataGridSortCommandEventHandler(this.CustomerGrid_SortCommand);
            this.CustomerGrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.CustomerGrid_PageIndexChanged);
            this.PagingButton.Click += new EventHandler(this.PagingButton_Click);
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e) {
            if (!this.IsPostBack) {
                this.BindGrid();
            }
            this.PrintButton.Visible = true;
            this.PagingButton.Visible = this.CustomerGrid.AllowPaging;
        }

        /// <summary>
        /// Binds the customers, ordered by the field of the last sort, if any.
        /// </summary>
        private void BindGrid() {
            DataSet customers = new DataSet();
            customers.ReadXml(this.Server.MapPath("Customers.xml"));
            DataView view = customers.Tables[0].DefaultView;
            string sortField = (string)this.ViewState["SortField"];
            if (sortField != null) {
                view.Sort = sortField;
            }
            this.CustomerGrid.DataSource = view;
            this.CustomerGrid.DataBind();
        }

        private void CustomerGrid_SortCommand(object source, DataGridSortCommandEventArgs e) {
            this.ViewState["SortField"] = e.SortExpression;
            this.BindGrid();
        }

        private void CustomerGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e) {
            this.CustomerGrid.CurrentPageIndex = e.NewPageIndex;
            this.BindGrid();
        }

        private void PagingButton_Click(object sender, EventArgs e) {
            this.CustomerGrid.AllowPaging = false;
            this.PagingButton.Visible = false;
            this.BindGrid();
        }
    }
}
