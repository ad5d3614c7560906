/*
 * Mobile call-center page backed by two XML files. A logon form checks the entered name and
 * password against the first two attributes of elements in Users.xml. An options form then leads
 * to lists of Unattended or Pending calls read from Calls.xml, each shown as the element's first
 * attribute, a colon and its inner XML. Accepting or updating selected calls edits Calls.xml as
 * text under a static lock, then reloads that list from the file.
 */
namespace CarCare
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI.MobileControls;
	using System.Xml;
	using System.IO;

	public class MobileWebForm1 : System.Web.UI.MobileControls.MobilePage
	{
		protected System.Web.UI.MobileControls.Form frmLogon;
		protected System.Web.UI.MobileControls.Label Label1;
		protected System.Web.UI.MobileControls.TextBox TextBox1;
		protected System.Web.UI.MobileControls.TextBox TextBox2;
		protected System.Web.UI.MobileControls.Command cmdSubmit;
		protected System.Web.UI.MobileControls.Label lblMessage;
		protected System.Web.UI.MobileControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.MobileControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.MobileControls.Label Label2;
		protected System.Web.UI.MobileControls.Label Label3;
		protected System.Web.UI.MobileControls.Command cmdLoad;
		protected System.Web.UI.MobileControls.Label Label4;
		protected System.Web.UI.MobileControls.Command cmdBack1;
		protected System.Web.UI.MobileControls.Command cmdAcceptCall;
		protected System.Web.UI.MobileControls.Command cmdBack2;
		protected System.Web.UI.MobileControls.SelectionList lstOptions;
		protected System.Web.UI.MobileControls.SelectionList lstPending;
		protected System.Web.UI.MobileControls.SelectionList lstUnattended;
		protected System.Web.UI.MobileControls.Form frmPending;
		protected System.Web.UI.MobileControls.Form frmUnattended;
		protected System.Web.UI.MobileControls.Command cmdUpdate;
		protected System.Web.UI.MobileControls.Form frmSelectOption;
		/// <summary>
		/// Static, so every request in the application domain shares it: only one accept or update
		/// handler at a time reads, edits and rewrites Calls.xml.
		/// </summary>
		private static object callsLock = new object();

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}		
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdSubmit.Click += new System.EventHandler(this.cmdSubmit_Click);
			this.cmdLoad.Click += new System.EventHandler(this.cmdLoad_Click);
			this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
			this.cmdBack1.Click += new System.EventHandler(this.cmdBack1_Click);
			this.cmdAcceptCall.Click += new System.EventHandler(this.cmdAcceptCall_Click);
			this.cmdBack2.Click += new System.EventHandler(this.cmdBack2_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Runs only when both required-field validators pass. The scan does not stop at a match:
		/// every element's first attribute is compared with the name and its second with the
		/// password. The name message appears only when nothing matched and no password message was
		/// set.
		/// </summary>
		void cmdSubmit_Click(object sender, System.EventArgs e)
		{
			lblMessage.Visible=false;
			if( Page.IsValid)
			{
				bool found = false;
				XmlTextReader reader = new XmlTextReader ("C:\\Jalvoro\\Users.xml");
				// A null resolver keeps the reader from fetching external resources such as a DTD.
				reader.XmlResolver = null;
				reader.MoveToContent();
				while(reader.Read())
				{
					if(reader.HasAttributes)
					{
						reader.MoveToNextAttribute();
						if(reader.Value==TextBox1.Text)
						{
							reader.MoveToNextAttribute();
							if(reader.Value == TextBox2.Text)
							{
								found=true;
								reader.MoveToFirstAttribute();
								ActiveForm= frmSelectOption;
							}
							else
							{
								lblMessage.Text="Invalid Password";
								lblMessage.Visible=true;
							}
						}
					}
				}
				reader.Close();
				if( !found && !lblMessage.Visible)
				{
					lblMessage.Text="Invalid User Name";
					lblMessage.Visible=true;
				}
			}
		}
		/// <summary>
		/// Refills both lists on every load, taking each element's second attribute as its status.
		/// The value viewPending in lstOptions opens the pending form; any other value opens the
		/// unattended one.
		/// </summary>
		void cmdLoad_Click(object sender, System.EventArgs e)
		{
			string output;
			lstUnattended.Items.Clear();
			lstPending.Items.Clear();
			XmlTextReader reader = new XmlTextReader ("C:\\Jalvoro\\Calls.xml");
			reader.XmlResolver = null;
			reader.MoveToContent();
			while(reader.Read())
			{
				output="";
				if(reader.HasAttributes)
				{
					reader.MoveToNextAttribute();
					reader.MoveToNextAttribute();
					if(reader.Value=="Unattended")
					{
						reader.MoveToFirstAttribute();
						output= reader.Value + ": ";
						// Returning to the element makes ReadInnerXml give the element's content
						// rather than the attribute value, and the call also advances the reader
						// past the element.
						reader.MoveToElement();
						output +=reader.ReadInnerXml();
						lstUnattended.Items.Add(output);
					}
					if(reader.Value=="Pending")
					{
						reader.MoveToFirstAttribute();
						output= reader.Value + ": ";
						reader.MoveToElement();
						output +=reader.ReadInnerXml();
						lstPending.Items.Add(output);
					}
				}
			}
			reader.Close();
			if(lstOptions.Selection.Value=="viewPending")
				ActiveForm= frmPending;
			else
				ActiveForm= frmUnattended;
		}
		/// <summary>
		/// Clearing the list makes the next load rebuild it from the file.
		/// </summary>
		void cmdBack1_Click(object sender, System.EventArgs e)
		{
			lstPending.Items.Clear();
			ActiveForm=frmSelectOption;
		}
		void cmdBack2_Click(object sender, System.EventArgs e)
		{
			lstUnattended.Items.Clear();
			ActiveForm=frmSelectOption;
		}
		/// <summary>
		/// Selected unattended calls become Pending, then the list is rebuilt so accepted calls
		/// drop out.
		/// </summary>
		void cmdAcceptCall_Click(object sender, System.EventArgs e)
		{
			lock(callsLock)
			{
				StreamReader strmRead = new StreamReader ( "C:\\Jalvoro\\Calls.xml");
				string output = strmRead.ReadToEnd();
				strmRead.Close();
				string temp;
				int startIndex;
				for(int i=0;i<this.lstUnattended.Items.Count;i++)
					if(this.lstUnattended.Items[i].Selected)
					{
						temp= this.lstUnattended.Items[i].Text;
						// The id is the first four characters of the item text, which was built as
						// id, colon, content, so ids are expected to be four characters long.
						temp= temp.Substring(0,4);
						// The text must read exactly id, then one space, then status, with double
						// quotes; otherwise that call is skipped.
						startIndex = output.IndexOf("id=\"" + temp + "\" status=\"Unattended\"");
						if(startIndex<0)
							continue;
						// The status value starts 18 characters after the match: id=" is 4, the id
						// 4, and " status=" 10. For id="A001" status="Unattended", the 10 letters
						// of Unattended at that offset are replaced by Pending.
						output= output.Remove(startIndex+18,10);
						output= output.Insert(startIndex+18, "Pending");
					}
				StreamWriter writer = new StreamWriter("C:\\Jalvoro\\Calls.xml");
				writer.Write(output);
				writer.Close();
			}
			this.lstUnattended.Items.Clear();
			// update unattended listbox
			string output2;
			XmlTextReader reader = new XmlTextReader ("C:\\Jalvoro\\Calls.xml");
			reader.XmlResolver = null;
			reader.MoveToContent();
			while(reader.Read())
			{
				output2="";
				if(reader.HasAttributes)
				{
					reader.MoveToNextAttribute();
					reader.MoveToNextAttribute();
					if(reader.Value=="Unattended")
					{
						reader.MoveToFirstAttribute();
						output2= reader.Value + ": ";
						reader.MoveToElement();
						output2 +=reader.ReadInnerXml();
						lstUnattended.Items.Add(output2);
					}
				}
			}
			reader.Close();
		}
		void cmdUpdate_Click(object sender, System.EventArgs e)
		{
			lock(callsLock)
			{
				StreamReader strmRead = new StreamReader ( "C:\\Jalvoro\\Calls.xml");
				string output = strmRead.ReadToEnd();
				strmRead.Close();
				string temp;
				int startIndex;
				for(int i=0;i<this.lstPending.Items.Count;i++)
					if(this.lstPending.Items[i].Selected)
					{
						temp= this.lstPending.Items[i].Text;
						temp= temp.Substring(0,4);
						startIndex = output.IndexOf("id=\"" + temp + "\" status=\"Pending\"");
						if(startIndex<0)
							continue;
						// The offset is 18 as above; Pending's 7 characters are replaced by the
						// 8-character Complete.
						output= output.Remove(startIndex+18,7);
						output= output.Insert(startIndex+18, "Complete");
					}
				StreamWriter writer = new StreamWriter("C:\\Jalvoro\\Calls.xml");
				writer.Write(output);
				writer.Close();
			}
			this.lstPending.Items.Clear();
			// update pending listbox
			string output2;
			XmlTextReader reader = new XmlTextReader ("C:\\Jalvoro\\Calls.xml");
			reader.XmlResolver = null;
			reader.MoveToContent();
			while(reader.Read())
			{
				output2="";
				if(reader.HasAttributes)
				{
					reader.MoveToNextAttribute();
					reader.MoveToNextAttribute();
					if(reader.Value=="Pending")
					{
						reader.MoveToFirstAttribute();
						output2= reader.Value + ": ";
						reader.MoveToElement();
						output2 +=reader.ReadInnerXml();
						lstPending.Items.Add(output2);
					}
				}
			}
			reader.Close();
		}
		#endregion
	}
}
