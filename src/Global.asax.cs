/// <summary>
/// The application's class, registered by web/Global.asax; the page's ApplicationInstance casts to it.
/// </summary>
public class Global_asax : System.Web.HttpApplication {
}
