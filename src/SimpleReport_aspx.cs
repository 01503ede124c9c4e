/*
 * Builds the control tree and page markup for a report page that shows records with company,
 * contact, title, phone and city fields in a grid that sorts and pages. The constructor fills
 * static state once: the string resource and a one-entry dependency list shared by every instance.
 * FrameworkInitialize then points the page at that resource, builds a form holding header markup,
 * a paging link, a print link and the grid, and installs __RenderPage to wrap the form in the HTML
 * shell. The buttons, grid and style sheet path live in the base class, whose code can reach them
 * after the build.
 */
namespace ASP {
    using System.Collections;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class SimpleReport_aspx : ASPNET.StarterKit.Reports.Simple, System.Web.SessionState.IRequiresSessionState {
        
        private System.Web.UI.WebControls.TableItemStyle __alternatingItemStyle;
        
        private System.Web.UI.WebControls.TableItemStyle __companyHeaderStyle;
        
        private System.Web.UI.WebControls.TableItemStyle __companyItemStyle;
        
        /// <summary>
        /// Each BoundColumn field holds the column its build method creates, so
        /// __BuildControlCustomerGridColumns can add it to the grid right after the build.
        /// </summary>
        private System.Web.UI.WebControls.BoundColumn __companyColumn;
        
        private System.Web.UI.WebControls.TableItemStyle __contactHeaderStyle;
        
        private System.Web.UI.WebControls.TableItemStyle __contactItemStyle;
        
        private System.Web.UI.WebControls.BoundColumn __contactColumn;
        
        private System.Web.UI.WebControls.TableItemStyle __titleHeaderStyle;
        
        private System.Web.UI.WebControls.TableItemStyle __titleItemStyle;
        
        private System.Web.UI.WebControls.BoundColumn __titleColumn;
        
        private System.Web.UI.WebControls.TableItemStyle __telephoneHeaderStyle;
        
        private System.Web.UI.WebControls.TableItemStyle __telephoneItemStyle;
        
        private System.Web.UI.WebControls.BoundColumn __telephoneColumn;
        
        private System.Web.UI.WebControls.TableItemStyle __cityHeaderStyle;
        
        private System.Web.UI.WebControls.TableItemStyle __cityItemStyle;
        
        private System.Web.UI.WebControls.BoundColumn __cityColumn;
        
        private System.Web.UI.WebControls.DataGridColumnCollection __customerGridColumns;
        
        /// <summary>
        /// Set by __BuildControlSimple and read by __BuildControlTree, which adds it as the page's
        /// only child.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm Simple;
        
        /// <summary>
        /// Static, so it is shared by all instances and read only once. FrameworkInitialize
        /// registers it before any literal is built from it.
        /// </summary>
        private static object __stringResource;
        
        /// <summary>
        /// Holds one path. FrameworkInitialize passes it to the page's FileDependencies.
        /// </summary>
        private static System.Collections.ArrayList __fileDependencies;
        
        private static bool __initialized = false;
        
        public SimpleReport_aspx() {
            // The statics are filled only while __initialized is false, so later instances reuse
            // the same resource and list.
            if ((__initialized == false)) {
                __stringResource = System.Web.UI.TemplateControl.ReadStringResource(typeof(SimpleReport_aspx));
                System.Collections.ArrayList dependencies = new System.Collections.ArrayList();
                dependencies.Add("c:\\windows\\microsoft.net\\framework\\v1.1.4322\\Temporary ASP.NET Files\\reports\\__ghasp\\4a526145" +
                        "\\SimpleReport.aspx");
                __fileDependencies = dependencies;
                __initialized = true;
            }
            // Runs on every construction, not only the first. ScriptTimeout is in seconds, so this
            // sets 30000000 seconds.
            this.Server.ScriptTimeout = 30000000;
        }
        
        /// <summary>
        /// Returning false turns off automatic wiring of handlers by method name, such as
        /// Page_Load. Handlers must be attached explicitly.
        /// </summary>
        protected override bool SupportAutoEvents {
            get {
                return false;
            }
        }
        
        /// <summary>
        /// The cast throws InvalidCastException if the running application object is not
        /// Global_asax.
        /// </summary>
        protected global::Global_asax ApplicationInstance {
            get {
                return ((global::Global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Relative paths in the page's controls resolve against this directory.
        /// </summary>
        public override string TemplateSourceDirectory {
            get {
                return "/Reports";
            }
        }
        
        private System.Web.UI.Control __BuildControlPagingButton() {
            System.Web.UI.WebControls.LinkButton __ctrl;
            __ctrl = new System.Web.UI.WebControls.LinkButton();
            // Stores the link in the inherited field so the base class can reach it after the tree
            // is built.
            this.PagingButton = __ctrl;
            __ctrl.ID = "PagingButton";
            __ctrl.CssClass = "printbutton";
            // Starts hidden and stays hidden unless other code sets Visible to true. The same
            // holds for the print link.
            __ctrl.Visible = false;
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Disable Paging"));
            return __ctrl;
        }
        
        private System.Web.UI.Control __BuildControlPrintButton() {
            System.Web.UI.WebControls.HyperLink __ctrl;
            __ctrl = new System.Web.UI.WebControls.HyperLink();
            this.PrintButton = __ctrl;
            __ctrl.ID = "PrintButton";
            // A click runs a client-side Print function. The page head written in __RenderPage
            // loads scripts.js.
            __ctrl.NavigateUrl = "javascript:Print()";
            __ctrl.CssClass = "printbutton";
            __ctrl.Visible = false;
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("Print"));
            return __ctrl;
        }
        
        private void __BuildControlAlternatingItemStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "Content";
        }
        
        private void __BuildControlCompanyHeaderStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "CategoryHeader";
        }
        
        private void __BuildControlCompanyItemStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "ItemStyle";
        }
        
        /// <summary>
        /// Each column builder creates the column, stores it in its field, then styles it. Header
        /// cells get "CategoryHeader" and data cells get "ItemStyle".
        /// </summary>
        private void __BuildControlCompanyColumn() {
            System.Web.UI.WebControls.BoundColumn __column;
            __column = new System.Web.UI.WebControls.BoundColumn();
            this.__companyColumn = __column;
            // Binding looks up this field name in each data row. If the bound data lacks it,
            // DataBind throws.
            __column.DataField = "CompanyName";
            __column.SortExpression = "CompanyName";
            __column.HeaderText = "Company";
            this.__BuildControlCompanyHeaderStyle(__column.HeaderStyle);
            this.__BuildControlCompanyItemStyle(__column.ItemStyle);
        }
        
        private void __BuildControlContactHeaderStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "CategoryHeader";
        }
        
        private void __BuildControlContactItemStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "ItemStyle";
        }
        
        private void __BuildControlContactColumn() {
            System.Web.UI.WebControls.BoundColumn __column;
            __column = new System.Web.UI.WebControls.BoundColumn();
            this.__contactColumn = __column;
            __column.DataField = "ContactName";
            __column.SortExpression = "ContactName";
            __column.HeaderText = "Contact";
            this.__BuildControlContactHeaderStyle(__column.HeaderStyle);
            this.__BuildControlContactItemStyle(__column.ItemStyle);
        }
        
        private void __BuildControlTitleHeaderStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "CategoryHeader";
        }
        
        private void __BuildControlTitleItemStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "ItemStyle";
        }
        
        private void __BuildControlTitleColumn() {
            System.Web.UI.WebControls.BoundColumn __column;
            __column = new System.Web.UI.WebControls.BoundColumn();
            this.__titleColumn = __column;
            __column.DataField = "ContactTitle";
            __column.SortExpression = "ContactTitle";
            __column.HeaderText = "Title";
            this.__BuildControlTitleHeaderStyle(__column.HeaderStyle);
            this.__BuildControlTitleItemStyle(__column.ItemStyle);
        }
        
        private void __BuildControlTelephoneHeaderStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "CategoryHeader";
        }
        
        private void __BuildControlTelephoneItemStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "ItemStyle";
        }
        
        private void __BuildControlTelephoneColumn() {
            System.Web.UI.WebControls.BoundColumn __column;
            __column = new System.Web.UI.WebControls.BoundColumn();
            this.__telephoneColumn = __column;
            __column.DataField = "Phone";
            __column.SortExpression = "Phone";
            __column.HeaderText = "Telephone";
            this.__BuildControlTelephoneHeaderStyle(__column.HeaderStyle);
            this.__BuildControlTelephoneItemStyle(__column.ItemStyle);
        }
        
        private void __BuildControlCityHeaderStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "CategoryHeader";
        }
        
        private void __BuildControlCityItemStyle(System.Web.UI.WebControls.TableItemStyle __ctrl) {
            __ctrl.CssClass = "ItemStyle";
        }
        
        private void __BuildControlCityColumn() {
            System.Web.UI.WebControls.BoundColumn __column;
            __column = new System.Web.UI.WebControls.BoundColumn();
            this.__cityColumn = __column;
            __column.DataField = "City";
            __column.SortExpression = "City";
            __column.HeaderText = "City";
            this.__BuildControlCityHeaderStyle(__column.HeaderStyle);
            this.__BuildControlCityItemStyle(__column.ItemStyle);
        }
        
        /// <summary>
        /// The order of the Add calls sets the left-to-right order: Company, Contact, Title,
        /// Telephone, City. Each build call must come before its Add, because the build is what
        /// assigns the field being added.
        /// </summary>
        private void __BuildControlCustomerGridColumns(System.Web.UI.WebControls.DataGridColumnCollection __ctrl) {
            this.__BuildControlCompanyColumn();
            __ctrl.Add(this.__companyColumn);
            this.__BuildControlContactColumn();
            __ctrl.Add(this.__contactColumn);
            this.__BuildControlTitleColumn();
            __ctrl.Add(this.__titleColumn);
            this.__BuildControlTelephoneColumn();
            __ctrl.Add(this.__telephoneColumn);
            this.__BuildControlCityColumn();
            __ctrl.Add(this.__cityColumn);
        }
        
        /// <summary>
        /// The grid has paging on with 20 rows per page and sorting on. Each column's
        /// SortExpression is the same as its DataField, so a sort request names a field from the
        /// bound data. With AutoGenerateColumns off, only the five columns added in
        /// __BuildControlCustomerGridColumns appear, even if the data holds more fields.
        /// </summary>
        private System.Web.UI.Control __BuildControlCustomerGrid() {
            System.Web.UI.WebControls.DataGrid __ctrl;
            __ctrl = new System.Web.UI.WebControls.DataGrid();
            this.CustomerGrid = __ctrl;
            __ctrl.ID = "CustomerGrid";
            __ctrl.AlternatingItemStyle.CssClass = "Content";
            __ctrl.AutoGenerateColumns = false;
            // Parsing with the invariant culture makes "0px" and "100%" read the same whatever the
            // server's culture. They give a zero-pixel border and a percentage width.
            __ctrl.BorderWidth = System.Web.UI.WebControls.Unit.Parse("0px", System.Globalization.CultureInfo.InvariantCulture);
            __ctrl.GridLines = System.Web.UI.WebControls.GridLines.None;
            __ctrl.Width = System.Web.UI.WebControls.Unit.Parse("100%", System.Globalization.CultureInfo.InvariantCulture);
            __ctrl.AllowSorting = true;
            __ctrl.AllowPaging = true;
            // With 20 rows per page, 45 bound rows give three pages holding 20, 20 and 5 rows.
            __ctrl.PageSize = 20;
            __ctrl.CellPadding = 5;
            this.__BuildControlAlternatingItemStyle(__ctrl.AlternatingItemStyle);
            this.__BuildControlCustomerGridColumns(__ctrl.Columns);
            return __ctrl;
        }
        
        private System.Web.UI.Control __BuildControlSimple() {
            System.Web.UI.HtmlControls.HtmlForm __ctrl;
            __ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            this.Simple = __ctrl;
            __ctrl.ID = "Simple";
            __ctrl.Method = "post";
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            // Copies characters 0 through 419 of the string resource as a literal. This relies on
            // SetStringResourcePointer having run first in FrameworkInitialize.
            __parser.AddParsedSubObject(this.CreateResourceBasedLiteralControl(0, 420, true));
            // Each build call assigns the inherited field that the next line adds. Reversing the
            // two would add null.
            this.__BuildControlPagingButton();
            __parser.AddParsedSubObject(this.PagingButton);
            // Non-breaking spaces keep a gap between the paging link and the print link.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("&nbsp;&nbsp; \r\n\t\t\t\t\t\t\t\t\t&nbsp;"));
            this.__BuildControlPrintButton();
            __parser.AddParsedSubObject(this.PrintButton);
            // Closes the cell holding the buttons, adds a spacer row and closes the header table.
            // It then opens the cell that the grid renders into.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl(@"</td>
								<td width=""20""></td>
							</tr>
							<tr>
								<td colspan=""4""><img src=""images/spacer.gif"" width=""20"" height=""20""></td>
							</tr>
						</table>
					</td>
				</tr>
				<tr>
					<td width=""20""></td>
					<td>
						"));
            this.__BuildControlCustomerGrid();
            __parser.AddParsedSubObject(this.CustomerGrid);
            // Closes the grid's cell, its row and the outer table, so the grid sits inside the
            // table opened by the resource literal.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\t\t\t\t\t</td>\r\n\t\t\t\t\t<td width=\"20\"></td>\r\n\t\t\t\t</tr>\r\n\t\t\t</table>\r\n\t\t"));
            return __ctrl;
        }
        
        private void __BuildControlTree(System.Web.UI.Control __ctrl) {
            // The form must be built first so that Simple is set when it is added as the page's
            // child.
            this.__BuildControlSimple();
            global::System.Web.UI.IParserAccessor __parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(this.Simple);
            // Replaces normal child rendering with __RenderPage, which writes the
            // surrounding HTML and then renders the form inside the body.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderPage));
        }
        
        /// <summary>
        /// Writes the doctype, head and body tags directly. Between them it renders Controls[0],
        /// which is the form because __BuildControlTree adds nothing else. Adding another child
        /// before the form would render the wrong control.
        /// </summary>
        private void __RenderPage(System.Web.UI.HtmlTextWriter __output, System.Web.UI.Control parameterContainer) {
            __output.Write(@"
<!DOCTYPE HTML PUBLIC ""-//W3C//DTD HTML 4.0 Transitional//EN"" >
<html>
	<head>
		<title>Simple Report</title>
		<meta content=""http://schemas.microsoft.com/intellisense/ie5"" name=""vs_targetSchema"">
		<link href=""");
            // _styleSheet comes from the base class and is written as-is into the link's href
            // attribute.
            __output.Write(this._styleSheet);
            __output.Write("\" type=text/css rel=stylesheet>\r\n\t\t<script src=\"scripts.js\"></script>\r\n\t</head>\r\n\t<body class=" +
                    "\"Report\" leftMargin=\"0\" topMargin=\"0\" marginwidth=\"0\" marginheight=\"0\">\r\n\t\t");
            parameterContainer.Controls[0].RenderControl(__output);
            __output.Write("\r\n\t</body>\r\n</html>\r\n");
        }
        
        protected override void FrameworkInitialize() {
            // Must run before __BuildControlTree, because __BuildControlSimple reads 420
            // characters from this resource.
            this.SetStringResourcePointer(__stringResource, 420);
            this.__BuildControlTree(this);
            this.FileDependencies = __fileDependencies;
            // With this on, posted view state carries a MAC and is checked on postback, so altered
            // view state is rejected.
            this.EnableViewStateMac = true;
            // Form, query string and cookie values are checked when later read. Input that looks
            // like markup raises HttpRequestValidationException.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value, so every instance of this page type reports the same code.
        /// </summary>
        public override int GetTypeHashCode() {
            return -1011770906;
        }
    }
}
