// Stand-in for System.Web.UI.MobileControls, which Mono's System.Web.Mobile.dll does not hold:
// the members that the call-centre page uses, built on System.Web's own Web Forms controls.
namespace System.Web.UI.MobileControls
{
	using System;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	public class MobilePage : Page
	{
		public Form ActiveForm
		{
			set
			{
				ViewState["ActiveForm"] = value.ID;
			}
		}

		// Only the active form renders; on the first request that is the first form.
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			string active = (string) ViewState["ActiveForm"];
			foreach (Control control in Controls)
				if (control is Form)
				{
					if (active == null)
						active = control.ID;
					control.Visible = control.ID == active;
				}
		}
	}

	public class Form : HtmlForm
	{
	}

	public class Label : System.Web.UI.WebControls.Label
	{
	}

	public class TextBox : System.Web.UI.WebControls.TextBox
	{
		public bool Password
		{
			set
			{
				TextMode = value ? TextBoxMode.Password : TextBoxMode.SingleLine;
			}
		}
	}

	public class Command : Button
	{
	}

	public class RequiredFieldValidator : System.Web.UI.WebControls.RequiredFieldValidator
	{
	}

	public class SelectionList : ListBox
	{
		public ListItem Selection
		{
			get
			{
				return SelectedItem;
			}
		}
	}
}
